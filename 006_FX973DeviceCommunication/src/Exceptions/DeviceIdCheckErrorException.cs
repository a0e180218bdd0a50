/*
 * Exception for a failed device ID check. It derives directly from Exception, not from
 * CommunicationErrorException, so handlers for that type do not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace FX973_DeviceCommunication.Exceptions
{
    [Serializable]
    public class DeviceIdCheckErrorException : Exception
    {
        public DeviceIdCheckErrorException() { }
        public DeviceIdCheckErrorException(string message) : base(message) { }
        public DeviceIdCheckErrorException(string message, Exception inner) : base(message, inner) { }
        protected DeviceIdCheckErrorException(SerializationInfo info, StreamingContext context) : base(info, context) { } 
    }
}
