/*
 * Sends an empty request with main command 0x88, which it shares with the other measurement
 * commands; the sub command tells them apart. The value is read only from non-response frames,
 * whose payload has no status bytes, as the first four bytes decoded as ASCII text.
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
    public class CommandLeakVolt : CommandCommon, ICommandLeakVolt
    {
        public string LeakVolt { get; set; }

        protected override byte GetMainCommand()
        {
            return 0x88;
        }

        protected override List<byte> GetSubCommand()
        {
            return CommandTypeConverter.ConvertCommand(CommandType.LeakVolt);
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
                    // Fewer than four payload bytes make GetRange throw, and that is recorded as
                    // DataInvalid with ErrOccur.
                    LeakVolt = Encoding.ASCII.GetString(payload.GetRange(0, 4).ToArray());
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
