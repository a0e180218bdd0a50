/*
 * Base parser shared by every result type. Byte 4 of a reply holds a length that covers the two
 * status bytes plus the data. Bytes 5 and 6 are the main status and the sub-status. The data
 * starts at byte 7. Subclasses read their fields from DataBytes after this constructor has run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication.Results
{
    public class Response : IResponse
    {
        public Response(IReadOnlyList<byte> response)
        {
            // The reply must have at least seven bytes, or this indexing throws.
            var status = response[5];
            var subStatus = response[6];

            var byteLen = response[4];
            // The length counts the two status bytes, so 2 is subtracted. For example, byteLen 5
            // gives three data bytes, 7 to 9. A byteLen below 2 makes Take return nothing.
            var dataBytes = response.Skip(7).Take(byteLen - 2).ToArray();

            MainStatus = (StatusCode)status;
            SubStatus = (SubStatusCode)subStatus;
            DataBytes = dataBytes;
        }

        protected int GetInt(IEnumerable<byte> bytes, int offset, int size)
        {
            // int.Parse throws FormatException on an empty or non-numeric field.
            return int.Parse(GetString(bytes, offset, size));
        }

        protected string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).TrimEnd(' ').TrimStart(' ');
        }

        public StatusCode MainStatus { get; }
        public SubStatusCode SubStatus { get; }
        public byte[] DataBytes { get; }
    }
}
