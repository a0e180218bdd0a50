/*
 * Sub-status error that carries an ErrorStatus; as a CommunicationErrorException subtype it is
 * caught by base handlers, which can then read ErrorStatus.
 */
using System;
using System.Runtime.Serialization;
using FR850_DeviceCommunication.CodeDefinitions;

namespace FR850_DeviceCommunication.Exceptions
{
    [Serializable]
    public class SubStatusErrorException : CommunicationErrorException
    {
        public ErrorStatus ErrorStatus { get; }

        public SubStatusErrorException(string message)
            : base(message)
        {
            // With no status given, the value is set to NONE rather than left at the zero value
            // NOT_CONNECT.
            ErrorStatus = ErrorStatus.NONE;
        }
        public SubStatusErrorException(string message, ErrorStatus errorStatus)
            : base(message)
        {
            ErrorStatus = errorStatus;
        }

        protected SubStatusErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
