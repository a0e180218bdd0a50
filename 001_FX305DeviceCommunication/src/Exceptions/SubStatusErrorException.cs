using System;
using System.Runtime.Serialization;
using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_DeviceCommunication.Exceptions
{
    /// <summary>
    /// Raised for a sub-status error and can carry the station's error type.
    /// </summary>
    [Serializable]
    public class SubStatusErrorException : CommunicationErrorException
    {
        public ErrorStatus ErrorStatus { get; }

        public SubStatusErrorException(string message)
            : base(message)
        {
            // With no error type given, NoError is stored.
            ErrorStatus = ErrorStatus.NoError;
        }
        public SubStatusErrorException(string message, ErrorStatus errorStatus)
            : base(message)
        {
            ErrorStatus = errorStatus;
        }

        /// <summary>
        /// ErrorStatus is not restored here, so after deserialization it reads PortError, the
        /// zero value.
        /// </summary>
        protected SubStatusErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
