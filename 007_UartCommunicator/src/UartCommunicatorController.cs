using System;
using System.Collections.Generic;
using UartCommunicator.Definitions;
using UartCommunicator.Interface;


namespace UartCommunicator
{
    /// <summary>
    /// UART通信を行うコントローラー
    /// </summary>
    public class UartCommunicatorController : IUartCommunicator
    {
        /// <summary>
        /// UART通信を行うドライバー
        /// </summary>
        private UartDriver _uartDriver;
        /// <summary>
        /// 通信のタイムアウトを管理するタイマー
        /// </summary>
        private TimeoutManager _timeoutManager;

        /// <summary>
        /// 通信で受信したデータを外部に送信するイベント
        /// </summary>
        public event Action<List<byte>> DataReceived;
        /// <summary>
        /// 通信で発生したエラーを知らせるイベント
        /// </summary>
        public event Action<ErrorType> ErrorOccurred;

        /// <summary>
        /// 通信先のポート名
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// クラスの初期化
        /// </summary>
        /// <param name="uartSettings">UART通信の設定</param>
        /// <param name="timeoutSettings">通信のタイムアウトの設定</param>
        public UartCommunicatorController(IUartSettings uartSettings, ITimeoutSettings timeoutSettings)
        {
            // Opens the port immediately; an open failure propagates as an exception from this
            // constructor.
            _uartDriver = new UartDriver(uartSettings);
            _uartDriver.DataReceived += OnDataReceived;
            _uartDriver.ErrorOccurred += OnErrorOccurred;
            PortName = uartSettings.PortName;

            // Value is in milliseconds, passed straight to the Timer interval.
            _timeoutManager = new TimeoutManager(timeoutSettings.ResponseTimeout);
            _timeoutManager.TimeoutOccurred += OnTimeout;
        }

        /// <summary>
        /// 通信を終了させる
        /// </summary>
        public void Close()
        {
            // A response still awaited is no longer waited for.
            _timeoutManager.Stop();
            _uartDriver.Close();
        }

        /// <summary>
        /// データを送信する
        /// </summary>
        /// <param name="data">送信するデータ</param>
        public void Send(List<byte> data)
        {
            try
            {
                // Stopping first discards any countdown left from an earlier send, so each send
                // gets a full response window.
                _timeoutManager.Stop();
                // The timer starts before the write, so a send failure, reported through the
                // driver's ErrorOccurred, stops it and no ReceiveTimeout follows.
                _timeoutManager.Start();
                _uartDriver.SendData(data);   
            }
            // UartDriverで対応しているエラー以外のエラーを検知
            catch (Exception)
            {
                // Only exceptions escaping the driver reach here, such as a null data list,
                // because the driver catches its own write errors.
                ErrorOccurred?.Invoke(ErrorType.OtherError);
            }
        }

        /// <summary>
        /// UartDriverでデータ受信した時のイベント
        /// 外部向けにDataReceivedを呼ぶ
        /// </summary>
        /// <param name="data">受信したデータ</param>
        private void OnDataReceived(List<byte> data)
        {
            // Any received chunk counts as the reply, even a partial one, and cancels the pending
            // timeout.
            _timeoutManager.Stop();
            DataReceived?.Invoke(data);
        }

        /// <summary>
        /// UartDriverのエラー発生のイベント
        /// 外部向けにErrorOccurredを呼ぶ
        /// </summary>
        /// <param name="errorType">発生したエラーの種類</param>
        private void OnErrorOccurred(ErrorType errorType)
        {
            // A driver error ends the wait, so no ReceiveTimeout follows it.
            _timeoutManager.Stop();
            ErrorOccurred?.Invoke(errorType);
        }

        /// <summary>
        /// データ受信がタイムアウトしたときのイベント
        /// 外部向けにErrorOccurredを呼ぶ
        /// </summary>
        private void OnTimeout()
        {
            // Raised from the timer's thread; TimeoutManager drops it once a reply has stopped the
            // timer.
            ErrorOccurred?.Invoke(ErrorType.ReceiveTimeout);
        }
    }
}
