/*
 * Splits an ID reply's payload into fixed ASCII fields: equipment id from bytes 0–11, individual
 * id from 12–27 and version from 28–31, each with outer spaces trimmed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FR850_DeviceCommunication.Results 
{
    public class IdResult : Response
    {
        public static IdResult Create(IReadOnlyList<byte> response)
        {
            return new IdResult(response);
        }

        private IdResult(IReadOnlyList<byte> response) 
            : base(response)
        {
            EquipmentId = GetString(DataBytes, 0, 12);
            IndividualId = GetString(DataBytes, 12, 16);
            VersionInformation = GetString(DataBytes, 28, 4);
        }

        /// <summary>
        /// Hides the inherited GetString with the same behavior; Skip and Take tolerate a short
        /// payload and give a shorter or empty string instead of throwing.
        /// </summary>
        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).TrimEnd(' ').TrimStart(' ');
        }

        public string EquipmentId { get; }
        public string IndividualId { get; }
        public string VersionInformation { get; }
    }
}
