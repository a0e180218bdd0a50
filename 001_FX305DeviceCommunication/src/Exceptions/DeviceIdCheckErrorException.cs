using System;
using System.Runtime.Serialization;

namespace FX305_DeviceCommunication.Exceptions
{
    /// <summary>
    /// Raised when a device ID check fails; it is not a CommunicationErrorException.
    /// </summary>
    [Serializable]
    public class DeviceIdCheckErrorException : Exception
    {
        public DeviceIdCheckErrorException() { }
        public DeviceIdCheckErrorException(string message) : base(message) { }
        public DeviceIdCheckErrorException(string message, Exception inner) : base(message, inner) { }
        protected DeviceIdCheckErrorException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
