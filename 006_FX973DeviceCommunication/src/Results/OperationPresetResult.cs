/*
 * Reads the operation preset number from a reply, with the data bytes taken as ASCII digits.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FX973_DeviceCommunication.Results
{
    public class OperationPresetResult : Response
    {
        public static OperationPresetResult Create(IReadOnlyList<byte> response)
        {
            return new OperationPresetResult(response);
        }

        private OperationPresetResult(IReadOnlyList<byte> response) : base(response)
        {
            // Statusが完了以外は、OperationPresetの情報は保持しない
            // 短い値の場合はOperationPresetの情報が取得できなかった、または未取得
            if (DataBytes.Length == 0 || DataBytes.SequenceEqual(new byte[] { 0xFF, 0xFF }))
            {
                return;
            }

            // For example, the data "3" gives 3; int.Parse throws on any text that is not a
            // number, including digits padded with other characters.
            OperationPresetNumber = int.Parse(Encoding.ASCII.GetString(DataBytes));
        }

        /// <summary>
        /// This stays 0 when the data is empty or is exactly 0xFF 0xFF.
        /// </summary>
        public int OperationPresetNumber { get; set; }
    }
}
