/*
 * Factory that builds a new OperationLogger on every call and exposes it only through
 * IOperationLogger.
 */
namespace FR850_DeviceCommunication.Interface
{
    public sealed class OperationLoggerGetter
    {
        public static IOperationLogger Get(string logFilePath, string portName, bool isEnable)
        {
            return new OperationLogger(logFilePath, portName, isEnable);
        }
    }
}
