/*
 * Splits a file-transfer response into a 32-bit length read from the first four data bytes and the
 * ASCII text of the data. Both properties are set only in the constructor, and they stay at 0 and
 * null when the data is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX973_DeviceCommunication.Results
{
    /// <summary>
    /// ファイル送信要求応答を表現します
    /// </summary>
    public class FileResult : Response
    {
        public static FileResult Create(IReadOnlyList<byte> response)
        {
            return new FileResult(response);
        }

        private FileResult(IReadOnlyList<byte> response) : base(response)
        {
            // 受信データが0byteだったら処理終了
            if (DataBytes.Length == 0)
            {
                return;
            }

            // ファイルのバイナリサイズ 
            if (DataBytes.Length >= 4)
            {
                // The bytes are taken most significant first. On a little-endian machine they are
                // reversed before BitConverter reads them, so 00 00 01 00 gives 256.
                var data = DataBytes.Take(4).ToArray();

                // リトルエンディアン
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(data);
                }
                this.DataLength = BitConverter.ToInt32(data, 0);
            }
            else
            {
                this.DataLength = 0;
            }

            // ファイルのデータ
            this.DataText = GetString(DataBytes);
        }

        /// <summary>
        /// ファイルバイナリサイズ
        /// </summary>
        public int DataLength { get; }

        /// <summary>
        /// ファイルデータ
        /// </summary>
        public string DataText { get; }

        /// <summary>
        /// バイト配列から文字列にする
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string GetString(IEnumerable<byte> bytes)
        {
            // Encoding.ASCII turns any byte above 0x7F into '?'.
            return Encoding.ASCII.GetString(bytes.ToArray());
        }
    }
}
