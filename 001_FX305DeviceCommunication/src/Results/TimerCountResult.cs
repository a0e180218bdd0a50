using System.Collections.Generic;

namespace FX305_DeviceCommunication.Results
{
    /// <summary>
    /// Reply carrying the heater operation time as a number.
    /// </summary>
    public class TimerCountResult : Response
    {
        public static TimerCountResult Create(IReadOnlyList<byte> response)
        {
            return new TimerCountResult(response);
        }

        private TimerCountResult(IReadOnlyList<byte> response)
            : base(response)
        {
            if (DataBytes.Length == 0) return;
            // First five data bytes are ASCII digits; anything else throws FormatException.
            TimerCount = GetInt(DataBytes, 0, 5);
        }

        public int TimerCount { get; set; }
    }
}
