/*
 * Sends an empty request with main command 0x88 and the MeasTemp sub command. From a non-response
 * frame it reads the first four payload bytes as ASCII digits and stores them as an integer
 * temperature.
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
    public class CommandMeasTemp : CommandCommon, ICommandMeasTemp
    {
        public int MeasureTemp { get; set; }

        protected override byte GetMainCommand()
        {
            return 0x88;
        }

        protected override List<byte> GetSubCommand()
        {
            return CommandTypeConverter.ConvertCommand(CommandType.MeasTemp);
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
                    // int.TryParse with its default style accepts surrounding spaces and a sign,
                    // so "0250" gives 250 and " -12" gives -12. Text such as "25.0" or "ABCD"
                    // fails and marks DataInvalid. A payload shorter than four bytes throws
                    // instead and ends the same way.
                    if (int.TryParse(Encoding.ASCII.GetString(payload.GetRange(0, 4).ToArray()), out int temp))
                    {
                        MeasureTemp = temp;
                    }
                    else
                    {
                        MainStatus = MainStatusType.DataInvalid;
                        SubStatus = SubStatusType.ErrOccur;
                    }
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
