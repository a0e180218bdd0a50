/*
 * Builds the mode-change frame: main command 0x98, the ChangeMode sub command bytes, and one
 * payload byte that combines the calibration method and target. Received payloads are accepted
 * without reading any fields.
 */
using System.Collections.Generic;
using System.IO.Ports;

using FG101B_CommandDataManager.Commands.Common;
using FG101B_CommandDataManager.Definitions;
using FG101B_CommandDataManager.Interface;
using FG101B_CommandDataManager.Utility;

namespace FG101B_CommandDataManager.Commands
{
    public class CommandChangeMode : CommandCommon, ICommandChangeMode
    {
        public CalibrationMethod CalibrationMethod { get; set; }
        public CalibrationMode CalibrationMode { get; set; }

        protected override byte GetMainCommand()
        {
            return 0x98;
        }

        protected override List<byte> GetSubCommand()
        {
            return CommandTypeConverter.ConvertCommand(CommandType.ChangeMode);
        }

        protected override List<byte> GetPayload()
        {
            // Method values sit in the high nibble and mode values in the low one, so adding packs
            // both; e.g. Auto 0x20 plus LeakVolt 0x02 gives 0x22.
            return new List<byte>()
            {
                (byte)((byte)CalibrationMethod + (byte)CalibrationMode)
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
