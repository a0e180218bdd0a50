/*
 * Raised when the link itself fails; it derives directly from Exception, so a catch of
 * CommunicationErrorException does not take it.
 */
using System;
using System.Runtime.Serialization;

namespace FX971_DeviceCommunication.Exceptions
{
    [Serializable]
    public class DisconnectException : Exception
    {
        public DisconnectException(string message) : base(message) { }
        protected DisconnectException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
