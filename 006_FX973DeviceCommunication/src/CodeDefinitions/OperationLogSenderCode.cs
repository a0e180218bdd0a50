/*
 * Identifies the source of an operation log entry, with None as the zero default.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    public enum OperationLogSenderCode
    {
        None    = 0,
        PC      = 1,
        Station = 2
    }
}
