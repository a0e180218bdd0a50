using FX971_DeviceCommunication.CodeDefinitions;
using System;

namespace FX971_DeviceCommunication
{
    /// <summary>
    /// Converts the station's temperature text (e.g. "0350C", " 012F") to and from integers.
    /// </summary>
    public static class TemperatureConverter
    {
        /// <summary>
        /// Accepts only a 5-character value whose unit matches the setting, for example "0090C"
        /// with C gives 90; a mismatched unit or wrong length throws.
        /// </summary>
        public static int GetTemperatureInt(string tempUnit, TempUnit settingTempUnit)
        {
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

            throw new Exception();
        }

        /// <summary>
        /// Drops the last (unit) character and parses the rest, for example "0250F" gives 250.
        /// </summary>
        public static int ParseTemperature(string tempUnit)
        {
            return int.Parse(tempUnit.Substring(0, tempUnit.Length - 1));
        }

        /// <summary>
        /// Zero-pads to 4 digits, for example 90 with C gives "0090C".
        /// </summary>
        public static string GetTemperatureString(int temp, TempUnit unit)
        {
            return temp.ToString().PadLeft(4, '0') + unit.ToString();
        }

        /// <summary>
        /// A sign position is always present, with a space for non-negative values. For example
        /// -5 with C gives "-005C", and 12 with F gives " 012F".
        /// </summary>
        public static string GetOffsetTemperatureString(int offset, TempUnit unit)
        {
            var sign = offset < 0 ? "-" : " ";
            return sign + Math.Abs(offset).ToString().PadLeft(3, '0') + unit.ToString();
        }
    }
}
