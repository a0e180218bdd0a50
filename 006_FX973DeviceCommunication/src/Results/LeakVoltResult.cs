/*
 * Reads a leak-voltage response: data bytes 0–1 hold the channel number as ASCII, and bytes 2–5
 * hold the voltage, kept as text with every space removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Results
{
    /// <summary>
    /// リーク電圧応答を表現します
    /// </summary>
    public class LeakVoltResult : Response
    {
        public static LeakVoltResult Create(IReadOnlyList<byte> response)
        {
            return new LeakVoltResult(response);
        }

        private LeakVoltResult(IReadOnlyList<byte> response) : base(response)
        {
            string strChannel = GetString(DataBytes, 0, 2);
            switch (strChannel)
            {
                // "01" to "03" map to a channel; any other text, including an empty field, gives
                // All.
                case "01": this.MeasureChannel = ChannelStatus.CH1; break;
                case "02": this.MeasureChannel = ChannelStatus.CH2; break;
                case "03": this.MeasureChannel = ChannelStatus.CH3; break;
                default:   this.MeasureChannel = ChannelStatus.All; break;
            }
            this.LeakVolt = GetString(DataBytes, 2, 4);
        }

        /// <summary>
        /// バイト配列から指定位置を指定長取り出して文字列にする
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // Skip and Take stop at the end of the data, so a short response yields a shorter or
            // empty string rather than an exception.
            var strBytes = bytes.Skip(offset).Take(size);

            return Encoding.ASCII.GetString(strBytes.ToArray()).Replace(" ", "");
        }

        public ChannelStatus MeasureChannel { get; }
        public string LeakVolt { get; }
    }
}
