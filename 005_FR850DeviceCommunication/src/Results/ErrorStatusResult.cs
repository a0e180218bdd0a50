/*
 * Turns an error-code reply into an ErrorStatus. It reads a text field from the data bytes and
 * matches it against six known error names; any other text maps to NONE.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FR850_DeviceCommunication.Results
{
    /// <summary>
    /// エラーコード応答を実行した際のレスポンス
    /// </summary>
    public class ErrorStatusResult : Response
    {
        /// <summary>
        /// エラーステートコード
        /// </summary>
        public ErrorStatus Error { get; }

        /// <summary>
        /// エラーコードの文字列
        /// </summary>
        public string ErrorString { get; }

        /// <summary>
        /// 指定のバイト列を解析してステータスを取得する
        /// </summary>
        public static ErrorStatusResult Create(IReadOnlyList<byte> response)
        {
            return new ErrorStatusResult(response);
        }

        /// <summary>
        /// 指定のバイト列を解析してステータスを取得する
        /// </summary>
        /// <param name="response">装置状態を含んだバイト列</param>
        private ErrorStatusResult(IReadOnlyList<byte> response)
            : base( response)
        {
            // エラーステート
            this.ErrorString = GetString(this.DataBytes, 2, 16);
            // Matching is exact after spaces are stripped. Example: "SENSOR_ERR" padded with
            // spaces to 16 bytes becomes "SENSOR_ERR" and maps to SENSOR, while an unknown or
            // empty name gives NONE. ErrorString keeps the stripped text even when Error is NONE.
            switch (this.ErrorString)
            {
                case "SENSOR_ERR":
                    this.Error = ErrorStatus.SENSOR;
                    break;
                case "GRIP_ERR":
                    this.Error = ErrorStatus.GRIP;
                    break;
                case "H-SHORT_ERR":
                    this.Error = ErrorStatus.H_SHORT;
                    break;
                case "BOT_LIM_ERR":
                    this.Error = ErrorStatus.BOT_LIM;
                    break;
                case "SYSTEM_ERR":
                    this.Error = ErrorStatus.SYSTEM;
                    break;
                case "PUMP_ERR":
                    this.Error = ErrorStatus.PUMP;
                    break;
                default:
                    this.Error = ErrorStatus.NONE;
                    break;
            }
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
            // Skip and Take tolerate short input, so fewer than 18 data bytes yield a shorter
            // string instead of an exception. Replace strips every space, including any inside the
            // name.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }
    }
}
