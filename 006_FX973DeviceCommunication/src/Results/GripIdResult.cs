/*
 * Reads the grip ID from data bytes 0–15 and the temperature update interval from bytes 17–21,
 * both as ASCII text; byte 16 is not read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX973_DeviceCommunication.Results
{
    /// <summary>
    /// グリップID送信応答を表現します
    /// </summary>
    public class GripIdResult : Response
    {
        public static GripIdResult Create(IReadOnlyList<byte> response)
        {
            return new GripIdResult(response);
        }

        private GripIdResult(IReadOnlyList<byte> response) : base(response)
        {
            GripId = GetString(DataBytes, 0, 16);
            TemperatureUpdateInterval = GetString(DataBytes, 17, 5);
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
            // Data shorter than a field gives a shorter or empty string. Only trailing spaces are
            // removed, so leading spaces stay in the value.
            var strBytes = bytes.Skip(offset).Take(size);

            return Encoding.ASCII.GetString(strBytes.ToArray()).TrimEnd(' ');
        }

        public string GripId { get; }
        public string TemperatureUpdateInterval { get; }
    }
}
