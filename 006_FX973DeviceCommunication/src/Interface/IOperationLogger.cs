/*
 * Logs an operation by type code, optionally with a message, sender and channel. Enabling and the
 * port name are set through their own calls rather than passed with each entry.
 */
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Interface
{
    public interface IOperationLogger
    {
        void SetEnable(bool isEnable);
        void SetPortName(string portName);
        void Log(OperationLogTypeCode type);
        void Log(OperationLogTypeCode type, OperationLogSenderCode sender, ChannelStatus channel);
        void Log(OperationLogTypeCode type, string message, OperationLogSenderCode sender);

        void Log(OperationLogTypeCode type, string message, OperationLogSenderCode sender, ChannelStatus channel);
    }
}
