/*
 * Communication error for a failing main status; unlike its base type, it takes only a message and
 * no inner exception.
 */
using System;
using System.Runtime.Serialization;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Exceptions
{
    [Serializable]
    public class MainStatusErrorException : CommunicationErrorException
    {
        public MainStatusErrorException(string message) : base(message) { }
        protected MainStatusErrorException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
