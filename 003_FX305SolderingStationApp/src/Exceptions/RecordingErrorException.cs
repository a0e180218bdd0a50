/*
 * A serializable exception type that adds nothing to Exception. Each constructor passes its
 * arguments unchanged to the matching base constructor, so callers can tell this failure apart
 * only by catching this type.
 */
using System;
using System.Runtime.Serialization;

namespace FX305_SolderingStationApp.Exceptions
{
    [Serializable]
    public class RecordingErrorException : Exception
    {
        /// <summary>
        /// Default class constructor
        /// </summary>
        public RecordingErrorException()
        {
        }

        /// <summary>
        /// Constructor assigning the message.
        /// </summary>
        /// <param name="message"></param>  
        public RecordingErrorException(string message)
            : base(message)
        {
        }

        public RecordingErrorException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor that rebuilds an instance from SerializationInfo, as the
        /// [Serializable] attribute on this type expects.
        /// </summary>
        protected RecordingErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
