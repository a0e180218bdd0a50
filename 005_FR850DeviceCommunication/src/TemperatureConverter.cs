/*
 * Converts between integers and the station's five-character temperature strings. These hold four
 * digits, or a sign column and three digits, followed by a C or F unit letter. Reading a value
 * checks that the unit letter matches the configured TempUnit by enum name. Writing one pads the
 * number to the fixed width.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using System;

namespace FR850_DeviceCommunication
{
    /// <summary>
    /// 温度に関するコンバータ
    /// </summary>
    public static class TemperatureConverter
    {
        /// <summary>
        /// 整数の温度を取得する。
        /// </summary>
        /// <param name="tempUnit">温度と単位を含む文字列 (0090C, 0090F)</param>
        /// <param name="settingTempUnit"></param>
        /// <returns></returns>
        public static int GetTemperatureInt(string tempUnit, TempUnit settingTempUnit)
        {
            // Accepts only five characters ending in C or F that match settingTempUnit's enum
            // name. Example: "0090C" with TempUnit.C gives 90, while "0090F" with TempUnit.C
            // throws.
            if (tempUnit.Length == 5)
            {
                var unit = tempUnit.Substring(tempUnit.Length - 1);

                if (unit == "C" || unit == "F")
                {
                    if (settingTempUnit.ToString() == unit)
                    {
                        return ParseTemperature(tempUnit);
                    }
                }
            }

            // Every rejected input throws a plain Exception with no message.
            throw new Exception();
        }

        /// <summary>
        /// CSVファイルに記載する温度情報文字列を返す。
        /// BRの場合は "B" 文字列
        /// </summary>
        /// <param name="tempUnit">温度と単位を含む文字列 (0090C, 0090F)</param>
        /// <param name="settingTempUnit"></param>
        /// <returns></returns>
        public static string GetTemperatureCsvString(string tempUnit, TempUnit settingTempUnit)
        {
            if (tempUnit.Length == 5)
            {
                // A leading 'B' is checked before the unit, so any five-character string starting
                // with B returns "B" whatever its last letter.
                if (tempUnit[0] == 'B')
                {
                    return "B";
                }

                var unit = tempUnit.Substring(tempUnit.Length - 1);

                if (unit == "C" || unit == "F")
                {
                    if ( settingTempUnit.ToString() == unit)
                    {
                        return ParseTemperature(tempUnit).ToString();
                    }
                }
            }

            throw new Exception();
        }
        
        /// <summary>
        /// 指定のtempUnit(XXX[C/F])文字列から温度を取得する
        /// </summary>
        /// <param name="tempUnit">指定のフォーマット文字列</param>
        /// <returns>温度</returns>
        public static int ParseTemperature(string tempUnit)
        {
            // Parses everything except the last character. int.Parse accepts a leading space or
            // minus, so " 012F" gives 12 and "-005C" gives -5.
            return int.Parse(tempUnit.Substring(0, tempUnit.Length - 1));
        }

        /// <summary>
        /// 指定温度[数値]、温度単位指定からtempUnit(XXX[C/F])を算出する。
        /// </summary>
        /// <param name="temp">温度</param>
        /// <param name="unit">温度単位</param>
        /// <returns>指定条件で生成したtempUnit</returns>
        public static string GetTemperatureString(int temp, TempUnit unit)
        {
            // Pads to four digits. Example: 90 with TempUnit.C gives "0090C". Values of 10000 or
            // more produce a longer string.
            return temp.ToString().PadLeft(4, '0') + unit.ToString();
        }
        
        /// <summary>
        /// 指定温度[数値]、温度単位指定からtempUnit(XXX[C/F])を算出する。
        /// </summary>
        /// <param name="offset">温度変化幅</param>
        /// <param name="unit">温度単位</param>
        /// <returns>指定条件で生成したtempUnit</returns>
        public static string GetOffsetTemperatureString(int offset, TempUnit unit)
        {
            // Offsets use a sign column instead of a fourth digit. Example: -5 with TempUnit.C
            // gives "-005C" and 12 with TempUnit.F gives " 012F", and ParseTemperature reads both
            // back.
            var sign = offset < 0 ? "-" : " ";
            return sign + Math.Abs(offset).ToString().PadLeft(3, '0') + unit.ToString();
        }
        
        /// <summary>
        /// Fを計算する
        /// </summary>
        /// <param name="celsius">摂氏</param>
        /// <returns>華氏</returns>
        private static int FahrenheitCalculation(int celsius)
        {
            // Convert.ToInt32 rounds to the nearest integer. Example: 37 °C gives 98.6, returned
            // as 99.
            return Convert.ToInt32(celsius * 9.0 / 5.0 + 32);
        }

        /// <summary>
        /// Cを計算する
        /// </summary>
        /// <param name="fahrenheit">華氏</param>
        /// <returns>摂氏</returns>
        private static int CelsiusCalculation(int fahrenheit)
        {
            // Example: 100 °F gives 37.78, returned as 38.
            return Convert.ToInt32((fahrenheit - 32) * 5.0 / 9.0);
        }
    }
}
