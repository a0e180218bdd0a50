/*
 * Parses a sensor-temperature list reply. An empty payload only records whether the sub-status was
 * COM_NOT_EXEC and leaves the list null. Otherwise the first four bytes hold a big-endian bound,
 * and seven-byte records follow, each with five ASCII temperature characters at offset 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FR850_DeviceCommunication.CodeDefinitions;

namespace FR850_DeviceCommunication.Results 
{
    public class SensorTemperatureResult : Response
    {
        public static SensorTemperatureResult Create(IReadOnlyList<byte> response)
        {
            return new SensorTemperatureResult(response);
        }

        private SensorTemperatureResult(IReadOnlyList<byte> response) 
            : base(response)
        {
            if (DataBytes.Length == 0)
            {
                if (SubStatus == SubStatusCode.COM_NOT_EXEC)
                {
                    IsSensorTempComNotExec = true;
                    return;
                }
                IsSensorTempComNotExec = false;
                return;
            }
            else
            {
                IsSensorTempComNotExec = false;
                SensorTemperatureList = new List<string>();
                var lengthBytes = DataBytes.Take(4).ToArray();
                // The bound is sent big-endian, so its bytes are reversed on little-endian hosts
                // before BitConverter reads them.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(lengthBytes);
                }
                int length = BitConverter.ToInt32(lengthBytes, 0);
                // The bound is measured from the payload start, including the four length bytes;
                // for example, length 18 visits i=4 and i=11, giving two records.
                for (int i = 4; i < length; i+=7)
                {
                    SensorTemperatureList.Add(GetString(DataBytes, i + 2, 5));
                }
            }
        }
        
        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return System.Text.Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public List<string> SensorTemperatureList { get; }

        /// <summary>
        /// Whether this reply said the command was not executed.
        /// </summary>
        public bool IsSensorTempComNotExec { get; set; }
    }
}
