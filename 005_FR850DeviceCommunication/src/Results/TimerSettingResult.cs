/*
 * Parses a timer-setting reply: three ASCII digits from the payload start give TimerSetting, and
 * the fourth byte, space-trimmed, gives TimerType; an empty payload leaves defaults.
 */
using System.Collections.Generic;

namespace FR850_DeviceCommunication.Results
{
    public class TimerSettingResult : Response
    {
        public static TimerSettingResult Create(IReadOnlyList<byte> response)
        {
            return new TimerSettingResult(response);
        }

        private TimerSettingResult(IReadOnlyList<byte> response)
            : base(response)
        {
            if (DataBytes.Length == 0) return;
            TimerSetting = GetInt(DataBytes, 0, 3);
            TimerType = GetString(DataBytes, 3, 1);
        }

        public int TimerSetting { get; set; }
        public string TimerType { get; set; }
    }
}
