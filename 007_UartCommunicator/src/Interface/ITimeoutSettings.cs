/*
 * Supplies how long to wait, in milliseconds, for a response.
 */
namespace UartCommunicator.Interface
{
    public interface ITimeoutSettings
    {
        /// <summary>
        /// タイムアウトの時間
        /// </summary>
        int ResponseTimeout { get; set; }
    }
}
