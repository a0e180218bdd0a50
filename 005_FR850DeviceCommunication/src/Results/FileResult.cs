/*
 * Parses a file reply. The first four data bytes hold the content length in big-endian order, and
 * the data bytes are exposed as ASCII text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FR850_DeviceCommunication.Results
{
    /// <summary>
    /// 指定のファイルを取得した際のレスポンス
    /// </summary>
    public class FileResult : Response
    {
        /// <summary>
        /// ファイルの中身のサイズ
        /// </summary>
        public int DataLength { get; }

        /// <summary>
        /// ファイルの中身
        /// </summary>
        public string DataText { get; }

        /// <summary>
        /// ファイル取得
        /// </summary>
        public static FileResult Create(IReadOnlyList<byte> response)
        {
            return new FileResult(response);
        }

        /// <summary>
        /// 指定のバイト列を解析してファイルを取得する
        /// </summary>
        private FileResult(IReadOnlyList<byte> response)
            : base(response)
        {
            if (DataBytes.Length == 0)
            {
                // Empty data leaves DataLength at 0 and DataText null.
                return;
            }

            if (DataBytes.Length >= 4)
            {
                var bytes = DataBytes.Take(4).ToArray();

                // The length arrives most significant byte first, so the bytes are reversed on
                // little-endian hosts before BitConverter reads them. Example: 00 00 01 2C gives
                // 300.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytes);
                }

                DataLength = BitConverter.ToInt32(bytes, 0);
            }
            else
            {
                // 正常な動作中には起きない
                DataLength = 0;
            }
            
            // DataText is decoded from all of DataBytes, so its first four characters come from
            // the length bytes.
            this.DataText = GetString(this.DataBytes);
        }

        /// <summary>
        /// バイト列から文字列を取得する
        /// </summary>
        /// <param name="bytes">解析するバイト列</param>
        /// <returns>取得した文字列</returns>
        private static string GetString(IEnumerable<byte> bytes)
        {
            // ASCII decoding turns each byte above 0x7F into '?'.
            return Encoding.ASCII.GetString(bytes.ToArray());
        }
    }
}
