/*
 * Cuts fixed ASCII fields out of the ID response data: equipment ID (bytes 0–11), individual ID
 * (12–27), version (28–31), active channel (36–37) and selected channel (38–39). Bytes 32–35 are
 * not read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Results
{
    /// <summary>
    /// ID送信応答を表現します
    /// </summary>
    public class IdResult : Response
    {
        public static IdResult Create(IReadOnlyList<byte> response)
        {
            return new IdResult(response);
        }

        private IdResult(IReadOnlyList<byte> response) : base(response)
        {
            EquipmentId = GetString(DataBytes, 0, 12);
            IndividualId = GetString(DataBytes, 12, 16);
            VersionInformation = GetString(DataBytes, 28, 4);
            // ActiveChannel stays the raw text, while the selected channel below is mapped to
            // ChannelStatus.
            ActiveChannel = GetString(DataBytes, 36, 2);
            var strSelectChannel = GetString(DataBytes, 38, 2);
            switch (strSelectChannel)
            {
                case "01": this.SelectChannel = ChannelStatus.CH1; break;
                case "02": this.SelectChannel = ChannelStatus.CH2; break;
                case "03": this.SelectChannel = ChannelStatus.CH3; break;
                // Unlike the other responses, an unknown or missing channel here falls back to
                // CH1, not All.
                default  : this.SelectChannel = ChannelStatus.CH1; break;
            }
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

            // Spaces are trimmed at both ends but kept inside the value. Data shorter than a field
            // gives a shorter or empty string.
            return Encoding.ASCII.GetString(strBytes.ToArray()).TrimStart(' ').TrimEnd(' ');
        }

        public string EquipmentId { get; }
        public string IndividualId { get; }
        public string VersionInformation { get; }
        public string ActiveChannel { get; }
        public ChannelStatus SelectChannel { get; }
    }
}
