/*
 * Splits a raw reply into main status, sub status and data bytes using fixed offsets; every result
 * type builds on this.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Interface;

namespace FX973_DeviceCommunication.Results
{
    public class Response : IResponse
    {
        public StatusCode MainStatus { get; }
        public SubStatusCode SubStatus { get; }
        public byte[] DataBytes { get; }

        public Response(IReadOnlyList<byte> response)
        {
            var mainStatusCode = response[5];
            var subStatusCode = response[6];
            // Byte 4 counts the two status bytes plus the data, so the data size is that count
            // minus 2. For example, 0x05 gives 3 data bytes starting at offset 7. A count below 2
            // makes this negative, which Take treats as zero.
            var respDataSize = response[4] - 2;
            var respData = response.Skip(7).Take(respDataSize).ToArray();

            MainStatus = (StatusCode)System.Enum.ToObject(typeof(StatusCode), mainStatusCode);
            SubStatus = (SubStatusCode)System.Enum.ToObject(typeof(SubStatusCode), subStatusCode);
            DataBytes = respData;
        }
    }
}
