using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX971_DeviceCommunication.Results
{
    /// <summary>
    /// Reply to a file request: one block of a station settings file.
    /// </summary>
    public class FileResult : Response
    {
        /// <summary>
        /// The total file size, from the 4-byte big-endian length that leads the first block.
        /// </summary>
        public int DataLength { get; }

        /// <summary>
        /// The block's text, the 4 length bytes of the first block included.
        /// </summary>
        public string DataText { get; }

        public static FileResult Create(IReadOnlyList<byte> response)
        {
            return new FileResult(response);
        }

        private FileResult(IReadOnlyList<byte> response)
            : base(response)
        {
            if (DataBytes.Length == 0)
            {
                return;
            }

            if (DataBytes.Length >= 4)
            {
                var bytes = DataBytes.Take(4).ToArray();

                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytes);
                }

                DataLength = BitConverter.ToInt32(bytes, 0);
            }

            DataText = Encoding.ASCII.GetString(DataBytes);
        }
    }
}
