/*
 * Communication error for a reply with a wrong response code or a missing STX or ETX; it carries
 * no message.
 */
using System;
using System.Runtime.Serialization;

namespace FX971_DeviceCommunication.Exceptions
{
    [Serializable]
    public class FormatErrorException : CommunicationErrorException
    {
        public FormatErrorException() { }
        protected FormatErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
