using System;
using System.Collections.Generic;

namespace FG101B_CommandDataManager.Interface
{
    /// <summary>
    /// Builds outgoing command bytes and parses incoming bytes; each finished parse is reported
    /// through ParseCompleted with the resulting command data.
    /// </summary>
    public interface ICommandDataController
    {
        /// <summary>
        /// 解析完了通知
        /// </summary>
        event Action<ICommandData> ParseCompleted;

        /// <summary>
        /// 送信データ生成
        /// </summary>
        /// <param name="sendData">送信データ</param>
        /// <returns>バイト配列</returns>
        List<byte> CreateSendData(ICommandData sendData);

        /// <summary>
        /// 受信データ解析
        /// </summary>
        /// <param name="receivedData">受信データ</param>
        void ParseReceivedData(List<byte> receivedData);
    }
}
