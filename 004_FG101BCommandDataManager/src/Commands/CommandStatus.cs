/*
 * Status query with main command 0x10, sub command 00 00 and no payload of its own. In a response
 * the only data read are the main and sub status bytes, which the base class handles.
 */
using FG101B_CommandDataManager.Commands.Common;
using FG101B_CommandDataManager.Definitions;
using FG101B_CommandDataManager.Interface;
using FG101B_CommandDataManager.Utility;

using System.Collections.Generic;

namespace FG101B_CommandDataManager.Commands
{
    public class CommandStatus : CommandCommon, ICommandStatus
    {
        protected override byte GetMainCommand()
        {
            return 0x10;
        }

        protected override List<byte> GetSubCommand()
        {
            return CommandTypeConverter.ConvertCommand(CommandType.Status);
        }

        protected override List<byte> GetPayload()
        {
            return new List<byte>();
        }

        protected override void ParseReceivedPayload(List<byte> payload)
        {
            if (IsResponseData)
            {
            }
        }
    }
}
