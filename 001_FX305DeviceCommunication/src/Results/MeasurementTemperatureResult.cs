/*
 * Reads the measurement temperature as five ASCII bytes starting at data offset 2, with every
 * space removed. Five characters is the width that TemperatureConverter.GetTemperatureInt
 * requires, as in "0090C".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX305_DeviceCommunication.Results
{
    public class MeasurementTemperatureResult : Response
    {
        public static MeasurementTemperatureResult Create(IReadOnlyList<byte> response)
        {
            return new MeasurementTemperatureResult(response);
        }

        private MeasurementTemperatureResult(IReadOnlyList<byte> response)
            : base(response)
        {
            MeasurementTemperature = GetString(DataBytes, 2, 5);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // Removing spaces shortens a padded value, and a shortened string would fail the
            // length check in GetTemperatureInt.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public string MeasurementTemperature { get; }
    }
}
