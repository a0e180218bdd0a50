using System.Diagnostics;

namespace FX971_DeviceCommunication
{
    /// <summary>
    /// The trace log, written through Microsoft.VisualBasic.Logging.Log.
    /// </summary>
    internal class DeviceCommunicationLogger : IDeviceCommunicationLogger
    {
        private readonly Microsoft.VisualBasic.Logging.Log _log;

        /// <summary>
        /// With level Off no custom file location is set, but the switch is still assigned so
        /// nothing is written.
        /// </summary>
        public DeviceCommunicationLogger(string logFilePath, SourceLevels level)
        {
            _log = new Microsoft.VisualBasic.Logging.Log("SolderingStationApp");

            if (level != SourceLevels.Off)
            {
                _log.DefaultFileLogWriter.Location = Microsoft.VisualBasic.Logging.LogFileLocation.Custom;
                _log.DefaultFileLogWriter.CustomLocation = logFilePath;
                _log.TraceSource.Listeners[1].TraceOutputOptions = TraceOptions.DateTime;
            }

            _log.TraceSource.Switch.Level = level;
        }

        /// <summary>
        /// Flushes after every entry so the log file is current even if the process stops abruptly.
        /// </summary>
        public void WriteEntry(TraceEventType traceEventType, object message)
        {
            _log.WriteEntry(message.ToString(), traceEventType);
            _log.TraceSource.Flush();
        }

        void IDeviceCommunicationLogger.Debug(object message)
        {
            WriteEntry(TraceEventType.Verbose, message);
        }

        void IDeviceCommunicationLogger.Info(object message)
        {
            WriteEntry(TraceEventType.Information, message);
        }
    }
}
