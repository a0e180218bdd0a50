/*
 * Parses a setting-temperature reply: an int from four ASCII bytes at payload offset 2 and a unit
 * character at offset 6; an empty payload leaves zero and null.
 */
using System.Collections.Generic;

namespace FR850_DeviceCommunication.Results
{
    public class SettingTempResult : Response
    {
        public static SettingTempResult Create(IReadOnlyList<byte> response)
        {
            return new SettingTempResult(response);
        }

        private SettingTempResult(IReadOnlyList<byte> response)
            : base(response)
        {
            if (DataBytes.Length == 0) return;
            SettingTemp = GetInt(DataBytes, 2, 4);
            TempUnit = GetString(DataBytes, 6, 1);
        }
        public int SettingTemp { get; set; }
        public string TempUnit { get; set; }
    }
}
