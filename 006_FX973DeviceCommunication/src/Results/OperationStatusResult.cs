/*
 * Reads the station's operation state from the first data byte and, only while the state is RUN,
 * the vacuum level from the second. Helper methods compare the operation state, and
 * IsModifyOccured compares the sub status that Response parsed.
 */
using System.Collections.Generic;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Results
{
    public class OperationStatusResult : Response
    {
        public static OperationStatusResult Create(IReadOnlyList<byte> response)
        {
            return new OperationStatusResult(response);
        }

        private OperationStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            // Statusが完了以外は、OperationStatusの情報は保持しない
            // 短い値の場合はOperationStatusの情報が取得できなかった、または未取得
            if (DataBytes.Length == 0)
            {
                return;
            }

            // A byte with no matching member is kept as an undefined value, so every Is method
            // that tests OperationStatus returns false for it.
            OperationStatus = (OperationStatusCode)System.Enum.ToObject(typeof(OperationStatusCode), DataBytes[0]);

            // 動作中以外は、OperationStatus以降の情報は保持しない
            if (IsRun())
            {
                // The state is RUN here (0x10), so a second data byte must be present.
                VaccumLevel = DataBytes[1];
            }
        }

        /// <summary>
        /// With empty data this stays SHUT_OFF, the zero value, so IsRun returns false and
        /// VaccumLevel stays 0.
        /// </summary>
        public OperationStatusCode OperationStatus { get; set; }
        public int VaccumLevel { get; set; }

        public bool IsRun()
        {
            return OperationStatus == OperationStatusCode.RUN;
        }

        public bool IsMeasComp()
        {
            return OperationStatus == OperationStatusCode.MEAS_COMP;
        }

        public bool IsFirmUpdate()
        {
            return OperationStatus == OperationStatusCode.FIRM_UPDATE;
        }

        public bool IsModifyOccured()
        {
            return SubStatus == SubStatusCode.MODIFY_OCCURED;
        }
    }
}
