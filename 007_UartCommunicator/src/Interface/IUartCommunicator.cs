using System;
using System.Collections.Generic;
using UartCommunicator.Definitions;


namespace UartCommunicator.Interface
{
    /// <summary>
    /// UART通信する
    /// </summary>
    public interface IUartCommunicator
    {
        /// <summary>
        /// 受信したデータを知らせるイベント
        /// </summary>
        event Action<List<byte>> DataReceived;
        /// <summary>
        /// 発生したエラーを知らせるイベント
        /// </summary>
        event Action<ErrorType> ErrorOccurred;

        /// <summary>
        /// 通信するポート
        /// </summary>
        string PortName { get; }

        /// <summary>
        /// データを送信する
        /// </summary>
        /// <param name="data">送信するデータ</param>
        void Send(List<byte> data);

        /// <summary>
        /// 通信を終了させる
        /// </summary>
        void Close();
    }
}
