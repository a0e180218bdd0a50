/*
 * Reads the preset number by parsing the whole payload as ASCII digits; an empty payload, or
 * exactly the two bytes 255 and 255, leaves OperationPresetNumber at zero.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FR850_DeviceCommunication.Results
{
    public class OperationPresetResult : Response
    {
        public static OperationPresetResult Create(IReadOnlyList<byte> response)
        {
            return new OperationPresetResult(response);
        }

        private OperationPresetResult(IReadOnlyList<byte> response)
            : base(response)
        {
            if (DataBytes.Length == 0 || DataBytes.SequenceEqual(new byte[] { 255, 255 })) return;

            // int.Parse accepts spaces around the digits; any other text throws FormatException.
            OperationPresetNumber = int.Parse(Encoding.ASCII.GetString(DataBytes));
        }

        public int OperationPresetNumber { get; set; }
    }
}
