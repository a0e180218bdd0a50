using FX305_DeviceCommunication.CodeDefinitions;
using System;

namespace FX305_DeviceCommunication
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
            // Accepts only a 5-character value whose unit letter matches the setting, for example
            // "0090C" with Celsius gives 90; a mismatched unit or wrong length throws.
            if (tempUnit.Length == 5 && tempUnit.Substring(4) == UnitLetter(settingTempUnit))
            {
                return ParseTemperature(tempUnit);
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
            // Drops the last (unit) character and parses the rest, for example "0250F" gives 250;
            // a non-numeric body throws.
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
            // Zero-pads to 4 digits, for example 90 with Celsius gives "0090C".
            return temp.ToString().PadLeft(4, '0') + UnitLetter(unit);
        }

        /// <summary>
        /// 指定温度[数値]、温度単位指定からtempUnit(XXX[C/F])を算出する。
        /// </summary>
        /// <param name="offset">温度変化幅</param>
        /// <param name="unit">温度単位</param>
        /// <returns>指定条件で生成したtempUnit</returns>
        public static string GetOffsetTemperatureString(int offset, TempUnit unit)
        {
            // A sign position is always present, with a space for non-negative values. For example
            // -5 with Celsius gives "-005C", and 12 with Fahrenheit gives " 012F".
            var sign = offset < 0 ? "-" : " ";
            return sign + Math.Abs(offset).ToString().PadLeft(3, '0') + UnitLetter(unit);
        }

        /// <summary>
        /// The letter that ends a temperature value: C or F.
        /// </summary>
        private static string UnitLetter(TempUnit unit)
        {
            return unit == TempUnit.Celsius ? "C" : "F";
        }
    }
}
