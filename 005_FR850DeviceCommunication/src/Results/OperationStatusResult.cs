/*
 * Reads the operation status from the first payload byte and offers predicates over it;
 * IsModifyOccured checks the header sub-status instead, so it works even with an empty payload.
 */
using System.Collections.Generic;
using FR850_DeviceCommunication.CodeDefinitions;

namespace FR850_DeviceCommunication.Results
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
            // With no payload OperationStatus stays zero, which is SHUT_OFF, so IsRun, IsStop and
            // IsMeasComp return false.
            if (DataBytes.Length == 0) return;

            // Enum.ToObject accepts any byte, so undefined values pass through and match no
            // predicate.
            OperationStatus = (OperationStatusCode)(System.Enum.ToObject(typeof(OperationStatusCode), DataBytes[0]));
        }

        public OperationStatusCode OperationStatus { get; set; }

        public bool IsRunOrStop()
        {
            return IsRun() || IsStop();
        }

        public bool IsRun()
        {
            return OperationStatus == OperationStatusCode.RUN;
        }

        public bool IsStop()
        {
            return OperationStatus == OperationStatusCode.STOP;
        }

        public bool IsMeasComp()
        {
            return OperationStatus == OperationStatusCode.MEAS_COMP;
        }

        public bool IsModifyOccured()
        {
            return SubStatus == SubStatusCode.MODIFY_OCCURED;
        }
    }
}
