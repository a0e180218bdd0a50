/*
 * Base exception for communication failures. CheckSumException, FormatErrorException,
 * MainStatusErrorException and SubStatusErrorException derive from it, so one catch of this type
 * covers all four.
 */
using System;
using System.Runtime.Serialization;

namespace FX973_DeviceCommunication.Exceptions
{
    [Serializable]
    public class CommunicationErrorException : Exception
    {
        public CommunicationErrorException() { }
        public CommunicationErrorException(string message) : base(message) { }
        public CommunicationErrorException(string message, Exception inner) : base(message, inner) { }
        protected CommunicationErrorException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
