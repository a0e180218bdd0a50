/*
 * Parses a flow-setting reply: the first three payload bytes are ASCII digits, space-trimmed and
 * read as an int; an empty payload leaves FlowSetting at zero, and non-digit text makes int.Parse
 * throw.
 */
using System.Collections.Generic;

namespace FR850_DeviceCommunication.Results
{
    public class FlowSettingResult : Response
    {
        public static FlowSettingResult Create(IReadOnlyList<byte> response)
        {
            return new FlowSettingResult(response);
        }

        private FlowSettingResult(IReadOnlyList<byte> response)
            : base(response)
        {
            if (DataBytes.Length == 0) return;
            FlowSetting = GetInt(DataBytes, 0, 3);
        }

        public int FlowSetting { get; set; }
    }
}
