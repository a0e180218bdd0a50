/*
 * Requests the device identity with an empty payload and main command 0x54. In a response it reads
 * two ASCII fields from the payload after the base class has removed the status bytes.
 */
using System;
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
    public class CommandId : CommandCommon, ICommandId
    {
        public string Id { get; private set; } = string.Empty;
        public string Version { get; private set; } = string.Empty;

        /// <summary>
        /// Offsets are within the status-free payload: Id is bytes 0 to 5 and Version bytes 12 to
        /// 15, so a response needs at least 16 payload bytes.
        /// </summary>
        private static readonly int IdIndex = 0;
        private static readonly int IdSize = 6;
        private static readonly int VersionIndex = 12;
        private static readonly int VersionSize = 4;

        protected override byte GetMainCommand()
        {
            return 0x54;
        }

        protected override List<byte> GetSubCommand()
        {
            return CommandTypeConverter.ConvertCommand(CommandType.Id);
        }

        protected override List<byte> GetPayload()
        {
            return new List<byte>();
        }

        protected override void ParseReceivedPayload(List<byte> payload)
        {
            if (IsResponseData)
            {
                try
                {
                    Id = Encoding.ASCII.GetString(payload.GetRange(IdIndex, IdSize).ToArray());
                    Version = Encoding.ASCII.GetString(payload.GetRange(VersionIndex, VersionSize).ToArray());
                }
                catch
                {
                    // GetRange throws when the payload is too short; that is recorded as
                    // DataInvalid, which makes the controller keep waiting for more data.
                    MainStatus = MainStatusType.DataInvalid;
                    SubStatus = SubStatusType.ErrOccur;
                }
            }
        }
    }
}
