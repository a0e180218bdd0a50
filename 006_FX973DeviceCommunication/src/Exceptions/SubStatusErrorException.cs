/*
 * Communication error for a failing sub status, which can carry the error state and the channel
 * involved.
 */
using System;
using System.Runtime.Serialization;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Exceptions
{
    [Serializable]
    public class SubStatusErrorException : CommunicationErrorException
    {
        public ErrorStatus ErrorStatus { get; }
        /// <summary>
        /// This stays null unless the three-argument constructor sets it.
        /// </summary>
        public ChannelStatus? ChannelStatus { get; }

        public SubStatusErrorException(string message) : base(message)
        {
            ErrorStatus = ErrorStatus.NONE;
        }
        public SubStatusErrorException(string message, ErrorStatus errorStatus, ChannelStatus channelStatus) : base(message)
        {
            ErrorStatus = errorStatus;
            ChannelStatus = channelStatus;
        }
        /// <summary>
        /// This constructor sets neither property, so ErrorStatus is left at its zero value,
        /// NOT_CONNECT, rather than NONE.
        /// </summary>
        protected SubStatusErrorException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
