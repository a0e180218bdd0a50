namespace FX305_DeviceCommunication
{
    /// <summary>
    /// This interface can receive the log of FX305_DeviceCommunication.
    /// </summary>
    public interface IDeviceCommunicationLogger
    {
        /// <summary>
        /// Output log message in DEBUG mode
        /// </summary>
        void Debug(object message);
        /// <summary>
        /// Output log message in INFO mode
        /// </summary>
        void Info(object message);
        /// <summary>
        /// Output log message in ERROR mode
        /// </summary>
        void Error(object message);
        /// <summary>
        /// Output log message in FATAL mode
        /// </summary>
        void Fatal(object message);
    }
}
