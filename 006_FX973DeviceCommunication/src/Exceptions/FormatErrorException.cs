/*
 * Communication error for malformed data; it offers the four standard constructors, including the
 * protected one used by binary serialization.
 */
using System;
using System.Runtime.Serialization;

namespace FX973_DeviceCommunication.Exceptions
{
    [Serializable]
    public class FormatErrorException : CommunicationErrorException
    {
        public FormatErrorException() { }
        public FormatErrorException(string message) : base(message) { }
        public FormatErrorException(string message, Exception innerException) : base(message, innerException) { }
        protected FormatErrorException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
