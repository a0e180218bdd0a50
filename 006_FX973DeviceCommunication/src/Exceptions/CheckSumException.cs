/*
 * Communication error for checksum failures; it derives from CommunicationErrorException, so
 * handlers for that base type also catch it.
 */
using System;
using System.Runtime.Serialization;

namespace FX973_DeviceCommunication.Exceptions
{
    [Serializable]
    public class CheckSumException : CommunicationErrorException
    {
        public CheckSumException(string message) : base(message) { }
        protected CheckSumException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
