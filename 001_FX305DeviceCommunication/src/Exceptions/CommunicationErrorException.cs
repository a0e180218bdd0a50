/*
 * Base of the protocol errors here (checksum, format, main and sub status); the protected
 * constructor lets serialized instances be rebuilt.
 */
using System;
using System.Runtime.Serialization;

namespace FX305_DeviceCommunication.Exceptions
{
    [System.Serializable]
    public class CommunicationErrorException : Exception
    {
        public CommunicationErrorException() { }
        public CommunicationErrorException(string message) : base(message) { }

        protected CommunicationErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
