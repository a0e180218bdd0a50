/*
 * Reads a grip ID reply laid out as fixed-width ASCII fields. The ID is taken from data bytes 0 to
 * 15 and the temperature update interval from bytes 17 to 21. Byte 16 is not read. Data that is
 * too short yields empty or truncated strings rather than an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// 鏝ID取得を実行した際のレスポンス
    /// </summary>
    public class GripIdResult : Response
    {
        /// <summary>
        /// 鏝ID
        /// </summary>
        public string GripId { get; }

        /// <summary>
        /// 温度取得間隔
        /// </summary>
        public string TemperatureUpdateInterval { get; }

        /// <summary>
        /// 指定のバイト列を解析してIDを取得する
        /// </summary>
        public static GripIdResult Create(IReadOnlyList<byte> response)
        {
            return new GripIdResult(response);
        }

        /// <summary>
        /// 指定のバイト列を解析してIDを取得する
        /// </summary>
        /// <param name="response">IDを含んだバイト列</param>
        private GripIdResult(IReadOnlyList<byte> response)
            : base(response)
        {
            // Sixteen bytes at offset 0. Only trailing spaces are removed, so any leading spaces
            // stay in the ID.
            this.GripId = GetString(this.DataBytes, 0, 16);
            // Five bytes at offset 17. Byte 16, between the two fields, is skipped.
            this.TemperatureUpdateInterval = GetString(this.DataBytes, 17, 5);
        }
        
        /// <summary>
        /// 指定位置から指定サイズの文字列を取得する
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="offset"></param>
        /// <param name="size">取得するサイズ</param>
        /// <returns>文字列</returns>
        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // TrimEnd(' ') keeps leading spaces, unlike the trimming in IdResult and
            // Response.GetString, which removes spaces at both ends.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).TrimEnd(' ');
        }
    }
}
