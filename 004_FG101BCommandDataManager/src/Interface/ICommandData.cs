/*
 * Command result contract: type, direction flag, command object.
 */
using FG101B_CommandDataManager.Commands;
using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Interface
{
    public interface ICommandData
    {
        CommandType CommandType { get; set; }
        bool IsResponseData { get; set; }
        object Payload { get; set; }
    }
}
