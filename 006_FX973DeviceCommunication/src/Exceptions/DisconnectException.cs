/*
 * Exception for a lost connection. It derives directly from Exception, so handlers for
 * CommunicationErrorException do not see it.
 */
using System;
using System.Runtime.Serialization;

namespace FX973_DeviceCommunication.Exceptions
{
    [Serializable]
    public class DisconnectException : Exception
    {
        public DisconnectException() { }
        public DisconnectException(string message) : base(message) { }
        public DisconnectException(string message, Exception inner) : base(message, inner) { }
        protected DisconnectException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
