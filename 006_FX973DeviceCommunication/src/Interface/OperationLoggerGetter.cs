/*
 * Factory that builds a new OperationLogger on each call and exposes it only as IOperationLogger.
 */
namespace FX973_DeviceCommunication.Interface
{
    public sealed class OperationLoggerGetter
    {
        public static IOperationLogger Get(string logFilePath, bool isEnable)
        {
            return new OperationLogger(logFilePath, isEnable);
        }
    }
}
