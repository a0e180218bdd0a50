/*
 * Wraps a SerialPort built from the UART settings and opens it on construction. Outgoing byte
 * lists are written in one call, and bytes pending when the port signals arrival are forwarded
 * through DataReceived. Write and read failures are not thrown but raised through ErrorOccurred as
 * SendTimeout, ReceiveTimeout or OtherError. Arrival events come on the thread SerialPort uses for
 * its DataReceived event, not the caller's.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using UartCommunicator.Interface;
using UartCommunicator.Definitions;


namespace UartCommunicator
{
    /// <summary>
    /// UART通信する
    /// </summary>
    internal class UartDriver
    {
        /// <summary>
        /// データ送受信ができるシリアルポート
        /// </summary>
        private SerialPort _serialPort;

        /// <summary>
        /// 受信したデータを知らせるイベント
        /// </summary>
        public event Action<List<byte>> DataReceived;
        /// <summary>
        /// 発生したエラーを知らせるイベント
        /// </summary>
        public event Action<ErrorType> ErrorOccurred;

        /// <summary>
        /// クラスの初期化
        /// </summary>
        /// <param name="settings">UART通信の設定</param>
        public UartDriver(IUartSettings settings)
        {
            // All settings are assigned before Open, while the port is still closed.
            _serialPort = new SerialPort()
            {
                PortName = settings.PortName,
                BaudRate = settings.BaudRate,
                Parity = settings.Parity,
                DataBits = settings.DataBits,
                StopBits = settings.StopBits,
                ReadTimeout = settings.ReadTimeout,
                WriteTimeout = settings.WriteTimeout
            };

            try
            {
                // Attaching before Open means no arrival after opening goes unhandled.
                _serialPort.DataReceived += OnDataReceived;
                _serialPort.Open();
            }
            catch (Exception)
            {
                // Close does nothing if Open failed, and the rethrow keeps a half-built driver
                // from being returned.
                Close();
                throw;
            }
        }

        /// <summary>
        /// UART通信を終了させる
        /// </summary>
        public void Close()
        {
            // Lets Close be called when the port never opened or is already closed.
            if (_serialPort.IsOpen)
            {
                _serialPort.Close();   
            }
        }

        /// <summary>
        /// データを送信する
        /// </summary>
        /// <param name="data">送信するデータ</param>
        public void SendData(List<byte> data)
        {
            try
            {
                byte[] sendData = data.ToArray();
                _serialPort.Write(sendData, 0, sendData.Length);
            }
            catch (TimeoutException)
            {
                // Write throws TimeoutException once WriteTimeout passes.
                ErrorOccurred?.Invoke(ErrorType.SendTimeout);
            }
            catch (Exception)
            {
                // A null list or a closed port ends here.
                ErrorOccurred?.Invoke(ErrorType.OtherError);
            }
        }

        /// <summary>
        /// SerialPortでデータを受信した時のイベント
        /// 外部向けにDataRecievedを呼ぶ
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントの引数</param>
        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // With 5 bytes pending, a 5-byte buffer is read; later bytes raise another event.
                int bytesToRead = _serialPort.BytesToRead;
                byte[] data = new byte[bytesToRead];
                // Read may return fewer bytes than requested; only those it read are passed on.
                int bytesRead = _serialPort.Read(data, 0, bytesToRead);
                // For example, a buffer of 8 with 5 read yields a 5-item list.
                DataReceived?.Invoke(new List<byte>(data).GetRange(0, bytesRead));
            }
            catch (TimeoutException)
            {
                // Read throws TimeoutException once ReadTimeout passes.
                ErrorOccurred?.Invoke(ErrorType.ReceiveTimeout);
            }
            catch (Exception)
            {
                ErrorOccurred?.Invoke(ErrorType.OtherError);
            }
        }
    }
}
