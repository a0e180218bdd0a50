/*
 * Reads an error report from the response data. Two ASCII characters give the channel, and a zero
 * third byte means no error. Otherwise sixteen ASCII characters from the third byte hold the error
 * text, which is matched against known names to set Error. All three properties are set only in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Results
{
    /// <summary>
    /// エラー状態送信応答を表現します
    /// </summary>
    public class ErrorStatusResult : Response
    {
        public static ErrorStatusResult Create(IReadOnlyList<byte> response)
        {
            return new ErrorStatusResult(response);
        }

        private ErrorStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            // "01" to "03" select a channel; anything else, including an empty or space-only
            // field, maps to All.
            string strChannel = GetString(DataBytes, 0, 2);

            switch (strChannel)
            {
                case "01": this.Channel = ChannelStatus.CH1; break;
                case "02": this.Channel = ChannelStatus.CH2; break;
                case "03": this.Channel = ChannelStatus.CH3; break;
                default  : this.Channel = ChannelStatus.All; break;
            }

            // エラー無しだったら、残りはスペースになっているのでエラー無しの設定にして処理終了。
            if (DataBytes[2] == 0)
            {
                Error = ErrorStatus.NONE;
                return;
            }

            // ErrorString is assigned only here, so it stays null when the third byte is zero.
            // Padding spaces vanish before matching: "GRIP_ERR" followed by eight spaces becomes
            // "GRIP_ERR".
            ErrorString = GetString(DataBytes, 2, 16);

            // Spaces are removed before the text is compared. An unknown text maps to NONE, but
            // ErrorString is still set.
            switch (ErrorString)
            {
                case "SENSOR_ERR" : Error = ErrorStatus.SENSOR;    break;
                case "GRIP_ERR"   : Error = ErrorStatus.GRIP;      break;
                case "H-SHORT_ERR": Error = ErrorStatus.H_SHORT;   break;
                case "BOT_LIM_ERR": Error = ErrorStatus.BOT_LIM;   break;
                case "H-DRIVE_ERR": Error = ErrorStatus.H_DRIVE;   break;
                case "SYSTEM_ERR" : Error = ErrorStatus.SYSTEM;    break;
                case "TRIGGER_ERR": Error = ErrorStatus.TRIGGER;   break;
                default           : Error = ErrorStatus.NONE;      break;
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

            return Encoding.ASCII.GetString(strBytes.ToArray()).Replace(" ", "");
        }

        public ChannelStatus Channel { get; }
        public ErrorStatus Error { get; }
        public string ErrorString { get; }
    }
}
