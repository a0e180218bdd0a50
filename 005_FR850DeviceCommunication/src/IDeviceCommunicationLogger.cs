using System;

namespace FR850_DeviceCommunication
{
    /// <summary>
    /// This interface can receive the log of FR850_DeviceCommunication.
    /// </summary>
    public interface IDeviceCommunicationLogger
    {
        /// <summary>
        /// Output log message in DEBUG mode
        /// </summary>
        void Debug(object message);
        /// <summary>
        /// Output log message in DEBUG mode inlcudes exception
        /// </summary>
        void Debug(object message, Exception exception);
        /// <summary>
        /// Output log message in INFO mode
        /// </summary>
        void Info(object message);
        /// <summary>
        /// Output log message in INFO mode inlcudes exception
        /// </summary>
        void Info(object message, Exception exception);
        /// <summary>
        /// Output log message in WARN mode
        /// </summary>
        void Warn(object message);
        /// <summary>
        /// Output log message in WARN mode inlcudes exception
        /// </summary>
        void Warn(object message, Exception exception);
        /// <summary>
        /// Output log message in ERROR mode
        /// </summary>
        void Error(object message);
        /// <summary>
        /// Output log message in ERROR mode inlcudes exception
        /// </summary>
        void Error(object message, Exception exception);
        /// <summary>
        /// Output log message in FATAL mode
        /// </summary>
        void Fatal(object message);
        /// <summary>
        /// Output log message in FATAL mode inlcudes exception
        /// </summary>
        void Fatal(object message, Exception exception);
    }
}
