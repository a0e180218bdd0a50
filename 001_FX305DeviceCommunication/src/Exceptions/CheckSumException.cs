/*
 * Raised by CheckSumCalculator.Check when a reply's checksum byte differs; being a
 * CommunicationErrorException, it is caught with the other protocol errors.
 */
using System;
using System.Runtime.Serialization;

namespace FX305_DeviceCommunication.Exceptions
{
    [Serializable]
    public class CheckSumException : CommunicationErrorException
    {
        public CheckSumException(string message)
            : base(message)
        { }

        protected CheckSumException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
