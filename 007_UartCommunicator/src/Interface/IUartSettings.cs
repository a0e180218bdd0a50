using System.IO.Ports;


namespace UartCommunicator.Interface
{
    /// <summary>
    /// UART通信の設定
    /// </summary>
    public interface IUartSettings
    {
        /// <summary>
        /// ポート名
        /// </summary>
        string PortName { get; set; }
        /// <summary>
        /// ボーレート
        /// </summary>
        int BaudRate { get; set; }
        /// <summary>
        /// パリティ
        /// </summary>
        Parity Parity { get; set; }
        /// <summary>
        /// データビット
        /// </summary>
        int DataBits { get; set; }
        /// <summary>
        /// ストップビット
        /// </summary>
        StopBits StopBits { get; set; }
        /// <summary>
        /// 読み込みタイムアウト(ms)
        /// </summary>
        int ReadTimeout { get; set; }
        /// <summary>
        /// 書き込みタイムアウト(ms)
        /// </summary>
        int WriteTimeout { get; set; }
    }
}
