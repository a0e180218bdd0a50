/*
 * Sends an empty request with main command 0x88 and the TipEarthRes sub command. From a
 * non-response frame it keeps the first four payload bytes as ASCII text; fewer bytes make
 * GetRange throw, which is recorded as DataInvalid.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;

using FG101B_CommandDataManager.Commands.Common;
using FG101B_CommandDataManager.Definitions;
using FG101B_CommandDataManager.Interface;
using FG101B_CommandDataManager.Utility;

namespace FG101B_CommandDataManager.Commands
{
    public class CommandTipEarthRes : CommandCommon, ICommandTipEarthRes
    {
        public string TipEarthRes { get; set; }

        protected override byte GetMainCommand()
        {
            return 0x88;
        }

        protected override List<byte> GetSubCommand()
        {
            return CommandTypeConverter.ConvertCommand(CommandType.TipEarthRes);
        }

        protected override List<byte> GetPayload()
        {
            return new List<byte>();
        }

        protected override void ParseReceivedPayload(List<byte> payload)
        {
            if (!IsResponseData)
            {
                try
                {
                    TipEarthRes = Encoding.ASCII.GetString(payload.GetRange(0, 4).ToArray());
                }
                catch
                {
                    MainStatus = MainStatusType.DataInvalid;
                    SubStatus = SubStatusType.ErrOccur;
                }
            }
        }
    }
}
