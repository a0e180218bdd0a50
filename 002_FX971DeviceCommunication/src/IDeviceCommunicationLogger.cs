namespace FX971_DeviceCommunication
{
    /// <summary>
    /// This interface can receive the log of FX971_DeviceCommunication.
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
    }
}
