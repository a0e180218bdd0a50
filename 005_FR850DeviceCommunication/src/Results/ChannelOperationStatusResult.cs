/*
 * Decodes a channel operation status reply. The first data byte becomes a
 * ChannelOperationStatusCode, and each Is* helper compares that value against a single code.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FR850_DeviceCommunication.Results
{
    /// <summary>
    /// チャネル動作状態の取得を実行した際のレスポンス
    /// </summary>
    public class ChannelOperationStatusResult : Response
    {
        /// <summary>
        /// チャネル動作状態
        /// </summary>
        public ChannelOperationStatusCode OperationStatus { get; set; }
        
        /// <summary>
        /// 指定のバイト列を解析してチャネル動作状態を取得する
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static ChannelOperationStatusResult Create(IReadOnlyList<byte> response)
        {
            // Parsing happens in the base constructor, which supplies DataBytes, and then in the
            // private constructor body below.
            return new ChannelOperationStatusResult(response);
        }
        
        /// <summary>
        /// 指定のバイト列を解析してチャネル動作状態を取得する
        /// </summary>
        /// <param name="response">チャネル動作状態を含んだバイト列</param>
        private ChannelOperationStatusResult(IReadOnlyList<byte> response)
            : base(response)
        { 
            // 本体実行の状態
            if (this.DataBytes.Length == 0)
            {
                // With no data bytes, OperationStatus keeps the enum's zero default, and the
                // helpers report whichever code has that value.
                return;
            }

            // Enum.ToObject accepts any byte. An undefined value therefore yields a code that none
            // of these helpers and none of MainProc's switch cases match.
            OperationStatus = (ChannelOperationStatusCode)Enum.ToObject(typeof(ChannelOperationStatusCode), this.DataBytes[0]);
        }

        /// <summary>
        /// RUNかチェック
        /// </summary>
        public bool IsRun()
        {
            return OperationStatus == ChannelOperationStatusCode.RUN;
        }

        /// <summary>
        /// TEMPかチェック
        /// </summary>
        public bool IsTemp()
        {
            return OperationStatus == ChannelOperationStatusCode.TEMP;
        }

        /// <summary>
        /// タイマー実行状態かチェック
        /// </summary>
        public bool IsTimerRun()
        {
            return this.OperationStatus == ChannelOperationStatusCode.TIMER_RUN;
        }

        /// <summary>
        /// COOLINGかチェック
        /// </summary>
        public bool IsCooling()
        {
            return this.OperationStatus == ChannelOperationStatusCode.COOLING;
        }

        /// <summary>
        /// NO_TIPかチェック
        /// </summary>
        public bool IsNoTip()
        {
            return this.OperationStatus == ChannelOperationStatusCode.NO_TIP;
        }

        /// <summary>
        /// OFFかチェック
        /// </summary>
        public bool IsChOFF()
        {
            return this.OperationStatus == ChannelOperationStatusCode.OFF;
        }
    }
}
