/*
 * Thrown by FxCommunicatorAdapter.CheckStatus when a reply's main status is not OK; the message
 * names that status.
 */
using System;
using System.Runtime.Serialization;

namespace FX305_DeviceCommunication.Exceptions
{
    [Serializable]
    public class MainStatusErrorException : CommunicationErrorException
    {
        public MainStatusErrorException(string message) : base(message)
        { }

        protected MainStatusErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
