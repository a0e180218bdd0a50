/*
 * Parses an offset-temperature reply: an int from four ASCII bytes at payload offset 2 and a
 * one-character unit at offset 6; an empty payload leaves zero and null.
 */
using System.Collections.Generic;

namespace FR850_DeviceCommunication.Results
{
    public class OffsetTempResult : Response
    {
        public static OffsetTempResult Create(IReadOnlyList<byte> response)
        {
            return new OffsetTempResult(response);
        }

        private OffsetTempResult(IReadOnlyList<byte> response)
            : base(response)
        {
            if (DataBytes.Length == 0) return;
            OffsetTemp = GetInt(DataBytes, 2, 4);
            TempUnit = GetString(DataBytes, 6, 1);
        }

        public int OffsetTemp { get; set; }
        public string TempUnit { get; set; }
    }
}
