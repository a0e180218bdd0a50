/*
 * Parses the fields every reply shares: the main status at byte 5, the sub-status at byte 6, and
 * the data bytes that follow them.
 */
using System.Collections.Generic;
using System.Linq;
using FX971_DeviceCommunication.CodeDefinitions;

namespace FX971_DeviceCommunication.Results
{
    public class Response
    {
        public Response(IReadOnlyList<byte> response)
        {
            var status = response[5];
            var subStatus = response[6];

            var byteLen = response[4];
            // Byte 4 counts the status byte, the sub-status byte and the data, so subtracting 2
            // leaves the data size; for example, a value of 6 takes bytes 7 to 10.
            var dataBytes = response.Skip(7).Take(byteLen - 2).ToArray();

            MainStatus = (StatusCode)status;
            SubStatus = (SubStatusCode)subStatus;
            DataBytes = dataBytes;
        }

        public StatusCode MainStatus { get; }
        public SubStatusCode SubStatus { get; }
        public byte[] DataBytes { get; }
    }
}
