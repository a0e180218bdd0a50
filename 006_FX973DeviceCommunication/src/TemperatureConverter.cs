/*
 * Converts between the device's five-character temperature text (four characters of number
 * followed by a unit letter) and int values or padded strings. GetTemperatureInt and
 * GetTemperatureCsvString accept only text whose unit letter equals the enum name of the expected
 * TempUnit, and they throw a plain Exception for anything else. A leading 'B' is passed through as
 * 0 or "B".
 */
using System;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Exceptions;

namespace FX973_DeviceCommunication
{
    /// <summary>
    /// 温度を変換する
    /// </summary>
    public static class TemperatureConverter
    {
        /// <summary>
        /// 温度単位を含んだFXからの温度情報をint型で返します
        /// </summary>
        /// <param name="temperatureWithUnit"></param>
        /// <param name="settingTempUnit"></param>
        /// <returns></returns>
        public static int GetTemperatureInt(string temperatureWithUnit, TempUnit settingTempUnit)
        {
            // For example, "0350C" with a TempUnit named C returns 350. "0350F" checked against C
            // throws, and so does text of any other length.
            if (temperatureWithUnit.Length == 5)
            {
                // A leading 'B' is accepted before the unit is checked, so "B   F" returns 0 even
                // when the setting is C.
                if (temperatureWithUnit[0] == 'B')
                {
                    return 0;
                }

                string unit = temperatureWithUnit.Substring(temperatureWithUnit.Length - 1);

                if ((unit == "C") || (unit == "F"))
                {
                    // TempUnit.ToString() yields the member name, so this matches only if the enum
                    // members are named exactly C and F.
                    if (settingTempUnit.ToString() == unit)
                    {
                        return ParseTemperature(temperatureWithUnit);
                    }
                }
            }

            throw new Exception();
        }

        /// <summary>
        /// 温度単位を含んだFXからの温度情報からCSV形式文字列を取得する
        /// </summary>
        /// <param name="temperatureWithUnit"></param>
        /// <param name="settingTempUnit"></param>
        /// <returns></returns>
        public static string GetTemperatureCsvString(string temperatureWithUnit, TempUnit settingTempUnit)
        {
            // Same checks as GetTemperatureInt, but a leading 'B' returns "B" and a valid value
            // returns its decimal text, e.g. "0035C" gives "35".
            if (temperatureWithUnit.Length == 5)
            {
                if (temperatureWithUnit[0] == 'B')
                {
                    return "B";
                }

                string unit = temperatureWithUnit.Substring(temperatureWithUnit.Length - 1);

                if ((unit == "C") || (unit == "F"))
                {
                    if (settingTempUnit.ToString() == unit)
                    {
                        return ParseTemperature(temperatureWithUnit).ToString();
                    }
                }
            }

            throw new Exception();
        }


        /// <summary>
        /// 温度単位を含んだFXからの温度情報から温度部分のintを取得する
        /// </summary>
        /// <param name="temperatureWithUnit"></param>
        /// <returns></returns>
        public static int ParseTemperature(string temperatureWithUnit)
        {
            // Drops the last character and parses the rest. int.Parse allows a leading sign and
            // surrounding spaces, so "-012C" gives -12 and " 012C" gives 12.
            return int.Parse(temperatureWithUnit.Substring(0, temperatureWithUnit.Length - 1));
        }

        /// <summary>
        /// 温度部分のintの温度情報から、温度単位を含んだ温度情報を取得する
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string GetTemperatureString(int temp, TempUnit unit)
        {
            // Pads to at least four characters: 35 with C gives "0035C".
            return temp.ToString().PadLeft(4, '0') + unit.ToString();
        }

        /// <summary>
        /// 温度のオフセット値から、温度単位を含んだ温度情報を取得する
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static string GetOffsetTemperatureString(int offset, TempUnit unit)
        {
            // Puts the sign in the first place, then the absolute value padded to three digits: -5
            // gives "-005" and 12 gives " 012", each followed by the unit name.
            return (offset < 0 ? "-" : " ") + Math.Abs(offset).ToString().PadLeft(3, '0') + unit.ToString();
        }

        /// <summary>
        /// Convert.ToInt32 rounds the double to the nearest integer: 37 gives 98.6, which is stored
        /// as 99.
        /// </summary>
        private static int FahrenheitCalculation(int celsius)
        {
            // 変換式：摂氏(T℃) × 9/5 +32 ＝ 華氏(T°F) 
            return Convert.ToInt32(((celsius * (9.0 / 5.0)) + 32));
        }

        /// <summary>
        /// 75 gives 23.89, which is stored as 24; 212 gives exactly 100.
        /// </summary>
        private static int CelsiusCalculation(int fahrenheit)
        {
            // 変換式：（華氏(T°F)-32） × 5/9 ＝ 摂氏(T℃) 
            // （整数点表示は、下１桁で四捨五入され、整数点とする）
            return Convert.ToInt32((fahrenheit - 32) * (5.0 / 9.0));
        }
    }
}
