/*
 * Turns the first data byte of a response into a ChannelOperationStatusCode and offers run, sleep
 * and off checks on it; the rest of the data is ignored.
 */
using System;
using System.Collections.Generic;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Results
{
    /// <summary>
    /// チャンネル動作状態応答を表現します
    /// </summary>
    public class ChannelOperationStatusResult : Response
    {
        public static ChannelOperationStatusResult Create(IReadOnlyList<byte> response)
        {
            return new ChannelOperationStatusResult(response);
        }

        private ChannelOperationStatusResult(IReadOnlyList<byte> response) : base(response)
        {
            // With no data bytes, OperationStatus keeps the enum's default value.
            if (this.DataBytes.Length == 0)
            {
                return;
            }

            // Enum.ToObject does not check the value, so a byte with no matching member is kept as
            // a number, and IsRun, IsSleep and IsChOFF all return false.
            OperationStatus = (ChannelOperationStatusCode)Enum.ToObject(typeof(ChannelOperationStatusCode), DataBytes[0]);
        }

        public ChannelOperationStatusCode OperationStatus { get; set; }

        public bool IsRun()
        {
            return OperationStatus == ChannelOperationStatusCode.RUN;
        }

        public bool IsSleep()
        {
            return OperationStatus == ChannelOperationStatusCode.SLEEP;
        }

        public bool IsChOFF()
        {
            return OperationStatus == ChannelOperationStatusCode.OFF;
        }
    }
}
