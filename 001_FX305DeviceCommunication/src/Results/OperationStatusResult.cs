/*
 * Reads the operation status from the first data byte.
 */
using System.Collections.Generic;
using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_DeviceCommunication.Results
{
    public class OperationStatusResult : Response
    {
        public static OperationStatusResult Create(IReadOnlyList<byte> response)
        {
            return new OperationStatusResult(response);
        }

        private OperationStatusResult(IReadOnlyList<byte> response)
            : base(response)
        {
            // With no data OperationStatus stays 0, which reads as None.
            if (DataBytes.Length == 0) return;

            // Enum.ToObject converts any byte value without checking that it names a member.
            OperationStatus = (OperationStatusCode)(System.Enum.ToObject(typeof(OperationStatusCode), DataBytes[0]));
        }

        public OperationStatusCode OperationStatus { get; set; }
    }
}
