/*
 * Turns an error-code reply into an ErrorStatus value. The base Response first extracts the data
 * bytes. The constructor then decodes sixteen ASCII bytes starting at data offset 2 and removes
 * every space. The switch maps the resulting text to an enum member. Both the raw text and the
 * mapped status are kept, so callers can still see a code that mapped to NoError.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX305_DeviceCommunication.Results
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
            // Matching is exact and case-sensitive on the space-stripped text. For example, the
            // padded field "GRIP_ERR        " becomes "GRIP_ERR" and maps to GripError.
            switch (this.ErrorString)
            {
                case "SENSOR_ERR":
                    this.Error = ErrorStatus.SensorError;
                    break;
                case "HEATER_ERR":
                    this.Error = ErrorStatus.HeaterError;
                    break;
                case "GRIP_ERR":
                    this.Error = ErrorStatus.GripError;
                    break;
                case "H-SHORT_ERR":
                    this.Error = ErrorStatus.HeaterSwitchError;
                    break;
                case "ZERO_CROSS_ERR":
                    this.Error = ErrorStatus.ZeroCrossError;
                    break;
                case "NO_CONNECT_ERR":
                    this.Error = ErrorStatus.NoConnection;
                    break;
                case "LEAK_ERR":
                    this.Error = ErrorStatus.LeakageCurrentError;
                    break;
                // An unrecognised or empty code maps to NoError, so unknown station errors are not
                // reported as errors.
                default:
                    this.Error = ErrorStatus.NoError;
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
            // Skip and Take tolerate short input. Data bytes shorter than three give an empty
            // string, which falls to the default case. Replace removes interior spaces as well as
            // padding.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }
    }
}
