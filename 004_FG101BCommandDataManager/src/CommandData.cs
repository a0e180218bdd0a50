/*
 * Plain carrier that pairs a command type and a response flag with the command object itself; it
 * is used both as send input and as parse output.
 */
using FG101B_CommandDataManager.Commands;
using FG101B_CommandDataManager.Data;
using FG101B_CommandDataManager.Definitions;
using FG101B_CommandDataManager.Interface;
using FG101B_CommandDataManager.Utility;

namespace FG101B_CommandDataManager
{
    public class CommandData : ICommandData
    {
        public CommandType CommandType { get; set; }
        public bool IsResponseData { get; set; }
        public object Payload { get; set; }
    }
}
