/*
 * Reads the tip-to-earth resistance as four ASCII bytes starting at data offset 2, with every
 * space removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    public class TipEarthResistanceResult : Response
    {
        public static TipEarthResistanceResult Create(IReadOnlyList<byte> response)
        {
            return new TipEarthResistanceResult(response);
        }

        private TipEarthResistanceResult(IReadOnlyList<byte> response)
            : base(response)
        {
            TipEarthResistance = GetString(DataBytes, 2, 4);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // Data shorter than the field yields a shorter or empty string rather than an
            // exception.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public string TipEarthResistance { get; }
    }
}
