/*
 * Reads a temperature response: data bytes 0–1 hold the channel number as ASCII, and bytes 2–6
 * hold the temperature, kept as text with every space removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Results
{
    /// <summary>
    /// 測定温度応答を表現します
    /// </summary>
    public class MeasurementTemperatureResult : Response
    {
        public static MeasurementTemperatureResult Create(IReadOnlyList<byte> response)
        {
            return new MeasurementTemperatureResult(response);
        }

        private MeasurementTemperatureResult(IReadOnlyList<byte> response) : base(response)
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
            // The five characters are the value followed by its unit letter. Removing spaces can
            // shorten them, so " 350C" is stored as "350C".
            this.MeasurementTemperature = GetString(DataBytes, 2, 5);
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
            var strBytes = bytes.Skip(offset).Take(size);

            // A short response yields a shorter or empty string, since Skip and Take stop at the
            // end of the data.
            return Encoding.ASCII.GetString(strBytes.ToArray()).Replace(" ", "");
        }

        public ChannelStatus MeasureChannel { get; }
        public string MeasurementTemperature { get; }
    }
}
