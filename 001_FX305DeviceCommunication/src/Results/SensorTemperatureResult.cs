/*
 * Parses a list of sensor temperatures. The first four data bytes hold a big-endian length.
 * Records of seven bytes follow, and each record carries a five-character temperature at its
 * offset 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FX305_DeviceCommunication.Results 
{
    /// <summary>
    /// Reply carrying a list of sensor temperatures.
    /// </summary>
    public class SensorTemperatureResult : Response
    {
        public static SensorTemperatureResult Create(IReadOnlyList<byte> response)
        {
            return new SensorTemperatureResult(response);
        }

        private SensorTemperatureResult(IReadOnlyList<byte> response) 
            : base(response)
        {
            // The list is created before the empty check, so it is never null, even for an empty
            // reply.
            SensorTemperatureList = new List<string>();
            if (DataBytes.Length == 0)
            {
                return;
            }
            var byteLen = DataBytes.Skip(0).Take(4).ToArray();
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(byteLen);
            }
            // The four length bytes are reversed on little-endian hosts so they are read
            // most-significant byte first.
            int length = BitConverter.ToInt32(byteLen, 0);
            // The length is compared with absolute data offsets, so it includes the four length
            // bytes. For example, length 18 gives i = 4 and 11, which reads bytes 6–10 and 13–17.
            for (int i = 4; i < length; i+=7)
            {
                SensorTemperatureList.Add(GetString(DataBytes, i + 2, 5));
            }
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return System.Text.Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public List<string> SensorTemperatureList { get; }
    }
}
