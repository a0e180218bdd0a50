/*
 * Holds the response timeout in milliseconds, defaulting to 3000 when not set.
 */
using UartCommunicator.Interface;


namespace UartCommunicator.Data
{
    public class TimeoutSettings : ITimeoutSettings
    {
        /// <summary>
        /// タイムアウトの時間
        /// </summary>
        public int ResponseTimeout { get; set; } = 3000;
    }
}
