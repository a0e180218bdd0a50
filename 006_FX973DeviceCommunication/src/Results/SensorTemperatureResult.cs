/*
 * Parses one reply of a multi-part sensor temperature transfer into pairs of channel text and
 * temperature text. The first reply begins with a four-byte big-endian total length, from which
 * the block count is derived; later replies carry only records. Each record is seven bytes: two
 * for the channel and five for the temperature. The caller says through isFirstResponse which kind
 * of reply this is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Results
{
    public class SensorTemperatureResult : Response
    {
        /// <summary>
        /// Whether this reply said the command was not executed.
        /// </summary>
        public bool IsSensorTempComNotExec { get; set; } = false;

        public static SensorTemperatureResult Create(IReadOnlyList<byte> response, bool isFirstResponse)
        {
            return new SensorTemperatureResult(response, isFirstResponse);
        }

        public int DataLength { get; }
        public int BlockCount { get; }
        public List<Tuple<string, string>> SensorTemperatureList { get; }
        
        private SensorTemperatureResult(IReadOnlyList<byte> response, bool isFirstResponse) : base(response)
        {
            SensorTemperatureList = new List<Tuple<string, string>>();

            // With empty data, the list stays empty and DataLength and BlockCount stay 0; only the
            // sub status decides the COM_NOT_EXEC flag.
            if (DataBytes.Length == 0)
            {
                if (SubStatus == SubStatusCode.COM_NOT_EXEC) // ErrCode:COM_NOT_EXE
                {
                    IsSensorTempComNotExec = true;
                }
                else
                {
                    IsSensorTempComNotExec = false;
                }

                return;
            }
            else
            {
                IsSensorTempComNotExec = false;
            }

            int lastBytesSize = 0;

            if (isFirstResponse)
            {
                // dataBytesの冒頭の3byteは固定値と仮定し、4byte目には「14」又は「FF」を送信する
                var dataLengthBytesLittleEndian = DataBytes
                    .Skip(0)
                    .Take(4)
                    .ToArray();

                // The length arrives most significant byte first, so on little-endian machines the
                // bytes are reversed before BitConverter reads them.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(dataLengthBytesLittleEndian);
                }

                DataLength = BitConverter.ToInt32(dataLengthBytesLittleEndian, 0);
                // For example, a DataLength of 256 gives ((256 - 4) / 126) + 1 = 2 + 1 = 3 blocks.
                BlockCount = ((DataLength - 4) / 126) + 1;

                // On the first reply the loop starts at 4, so this bound means any record that
                // starts before the last four data bytes is read. For example, 18 data bytes give
                // records at 4 and 11.
                lastBytesSize = DataBytes.Count() - 4;
            }
            else
            {
                lastBytesSize = DataBytes.Count();
            }

            // The index moves 7 bytes at a time, one record per step; a trailing partial record
            // yields a shorter string rather than an exception.
            for (var index = (isFirstResponse) ? 4 : 0; index < lastBytesSize; index += 7)
            {
                // For example, the ASCII bytes "01" followed by " 2500" give ("01", "2500") once
                // spaces are removed.
                SensorTemperatureList.Add(Tuple.Create<string, string>(GetString(DataBytes, index, 2), 
                    GetString(DataBytes, index + 2, 5)));
            }
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }
    }
}
