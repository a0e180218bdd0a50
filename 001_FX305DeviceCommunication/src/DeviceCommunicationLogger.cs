/*
 * Writes protocol log entries through a Visual Basic Log whose switch is set to the given level; a
 * level other than Off also points its file writer at the logFilePath folder, creates that folder
 * and stamps lines with the date and time.
 */
using System.Diagnostics;

namespace FX305_DeviceCommunication
{
    internal class DeviceCommunicationLogger : IDeviceCommunicationLogger 
    {
        private readonly Microsoft.VisualBasic.Logging.Log _log;

        public DeviceCommunicationLogger(string logFilePath, SourceLevels level)
        {
            _log = new Microsoft.VisualBasic.Logging.Log("SolderingStationApp");

            // With Off none of the file setup runs, and the switch level set below lets no entry
            // through.
            if (level != SourceLevels.Off)
            {
                _log.DefaultFileLogWriter.Location = Microsoft.VisualBasic.Logging.LogFileLocation.Custom;
                _log.DefaultFileLogWriter.CustomLocation = logFilePath;
                // Mono's file log writer does not create the folder it writes to.
                System.IO.Directory.CreateDirectory(logFilePath);
                // The listener collection must have an entry at index 1, or this line throws.
                _log.TraceSource.Listeners[1].TraceOutputOptions = TraceOptions.DateTime;
            }

            // MyCodeの LogSwitchLevelがDefaultになっているので、Switch.Levelを上書きする
            _log.TraceSource.Switch.Level = level;
        }

        public void WriteEntry(TraceEventType traceEventType, object message)
        {
            // message must not be null, since its ToString is called.
            _log.WriteEntry(message.ToString(), traceEventType);
            // Flushing after every entry puts it in the file before the call returns.
            _log.TraceSource.Flush();
        }

        /// <summary>
        /// The interface levels map onto TraceEventType: Debug is Verbose, Fatal is Critical and Info
        /// is Information.
        /// </summary>
        void IDeviceCommunicationLogger.Debug(object message)
        {
            WriteEntry(TraceEventType.Verbose, message);
        }

        void IDeviceCommunicationLogger.Error(object message)
        {
            WriteEntry(TraceEventType.Error, message);
        }

        void IDeviceCommunicationLogger.Fatal(object message)
        {
            WriteEntry(TraceEventType.Critical, message);
        }

        void IDeviceCommunicationLogger.Info(object message)
        {
            WriteEntry(TraceEventType.Information, message);
        }
    }
}
