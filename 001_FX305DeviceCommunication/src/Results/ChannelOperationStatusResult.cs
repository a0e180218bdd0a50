using FX305_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// チャネル動作状態の取得を実行した際のレスポンス
    /// </summary>
    public class ChannelOperationStatusResult : Response
    {
        /// <summary>
        /// チャネル動作状態
        /// </summary>
        public ChannelStatusCode ChannelStatus { get; set; }
        
        /// <summary>
        /// 指定のバイト列を解析してチャネル動作状態を取得する
        /// </summary>
        public static ChannelOperationStatusResult Create(IReadOnlyList<byte> response)
        {
            return new ChannelOperationStatusResult(response);
        }
        
        /// <summary>
        /// 指定のバイト列を解析してチャネル動作状態を取得する
        /// </summary>
        /// <param name="response">チャネル動作状態を含んだバイト列</param>
        private ChannelOperationStatusResult(IReadOnlyList<byte> response)
            : base(response)
        { 
            if (this.DataBytes.Length == 0)
            {
                return;
            }

            // Any byte value is accepted, including the steady state 0x00 that has no name.
            ChannelStatus = (ChannelStatusCode)Enum.ToObject(typeof(ChannelStatusCode), this.DataBytes[0]);
        }
    }
}
