using System.IO.Ports;
using UartCommunicator.Interface;


namespace UartCommunicator.Data
{
    /// <summary>
    /// Defaults are 115200 baud, no parity, 8 data bits, one stop bit.
    /// </summary>
    public class UartSettings : IUartSettings
    {
        /// <summary>
        /// ポート名
        /// </summary>
        public string PortName { get; set; }
        /// <summary>
        /// ボーレート
        /// </summary>
        public int BaudRate { get; set; } = 115200;
        /// <summary>
        /// パリティ
        /// </summary>
        public Parity Parity { get; set; } = Parity.None;
        /// <summary>
        /// データビット
        /// </summary>
        public int DataBits { get; set; } = 8;
        /// <summary>
        /// ストップビット
        /// </summary>
        public StopBits StopBits { get; set; } = StopBits.One;
        /// <summary>
        /// 読み込みタイムアウト(ms)
        /// </summary>
        public int ReadTimeout { get; set; } = 500;
        /// <summary>
        /// 書き込みタイムアウト(ms)
        /// </summary>
        public int WriteTimeout { get; set; } = 500;
    }
}
