/*
 * Parse timeout in milliseconds for the controller's timer, default 1000.
 */
using FG101B_CommandDataManager.Interface;


namespace FG101B_CommandDataManager.Data
{
    public class TimeoutSettings : ITimeoutSettings
    {
        public int ParseTimeout { get; set; } = 1000;
    }
}
