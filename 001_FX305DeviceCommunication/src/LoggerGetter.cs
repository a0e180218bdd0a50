/*
 * Factory that builds a new DeviceCommunicationLogger from a log file path and level on each call.
 */
using System.Diagnostics;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication
{
    public sealed class LoggerGetter
    {
        public static IDeviceCommunicationLogger Get(string logFilePath, SourceLevels level)
        {
            return new DeviceCommunicationLogger(logFilePath, level);
        }
    }
}
