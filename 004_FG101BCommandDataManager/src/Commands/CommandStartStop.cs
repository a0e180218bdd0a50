/*
 * Builds the start/stop frame with main command 0x98, the same as ChangeMode, told apart by sub
 * command. The payload is one byte, 0xFF to start and 0x00 to stop. Received payloads are not
 * read.
 */
using System.Collections.Generic;
using System.IO.Ports;

using FG101B_CommandDataManager.Commands.Common;
using FG101B_CommandDataManager.Definitions;
using FG101B_CommandDataManager.Interface;
using FG101B_CommandDataManager.Utility;

namespace FG101B_CommandDataManager.Commands
{
    public class CommandStartStop : CommandCommon, ICommandStartStop
    {
        public SequenceRequestType SequenceRequestType { get; set; }

        protected override byte GetMainCommand()
        {
            return 0x98;
        }

        protected override List<byte> GetSubCommand()
        {
            return CommandTypeConverter.ConvertCommand(CommandType.StartStop);
        }

        protected override List<byte> GetPayload()
        {
            return new List<byte>()
            {
                (byte)SequenceRequestType
            };
        }

        protected override void ParseReceivedPayload(List<byte> payload)
        {
            if (IsResponseData)
            {
            }
        }
    }
}
