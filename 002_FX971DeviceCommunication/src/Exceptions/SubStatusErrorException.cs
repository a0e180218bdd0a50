using System;
using System.Runtime.Serialization;

namespace FX971_DeviceCommunication.Exceptions
{
    /// <summary>
    /// Raised for a sub-status that is not OK.
    /// </summary>
    [Serializable]
    public class SubStatusErrorException : CommunicationErrorException
    {
        public SubStatusErrorException(string message)
            : base(message)
        { }

        protected SubStatusErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
