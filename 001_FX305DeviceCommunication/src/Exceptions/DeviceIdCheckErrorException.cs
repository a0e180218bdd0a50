/*
 * Derives straight from Exception, not CommunicationErrorException, so handlers catching the
 * communication base type do not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace FX305_DeviceCommunication.Exceptions
{
    [Serializable]
    public class DeviceIdCheckErrorException : Exception
    {
        public DeviceIdCheckErrorException(string message) : base(message) { }
        protected DeviceIdCheckErrorException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
