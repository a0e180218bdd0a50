/*
 * Logging contract with an enable switch, a port setter and three Log overloads that add a sender,
 * then a message.
 */
using FR850_DeviceCommunication.CodeDefinitions;

namespace FR850_DeviceCommunication.Interface
{
    public interface IOperationLogger
    {
        void SetEnable(bool isEnable);
        void SetValidPort(string port_name);
        void Log(OperationLogTypeCode type);
        void Log(OperationLogTypeCode type, OperationLogSenderCode sender);
        void Log(OperationLogTypeCode type, string message, OperationLogSenderCode sender);
    }
}
