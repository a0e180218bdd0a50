/*
 * Reads the leak voltage as four ASCII bytes starting at data offset 2, with every space removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    public class LeakVoltResult : Response
    {
        public static LeakVoltResult Create(IReadOnlyList<byte> response)
        {
            return new LeakVoltResult(response);
        }

        private LeakVoltResult(IReadOnlyList<byte> response)
            : base(response)
        {
            LeakVolt = GetString(DataBytes, 2, 4);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // When the data is short, Take returns fewer bytes, so a truncated reply gives a
            // shorter or empty string instead of throwing.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public string LeakVolt { get; }
    }
}
