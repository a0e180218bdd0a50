/*
 * Channel operation states with explicit byte values, stored by the operation status holder.
 */
namespace FR850_DeviceCommunication.CodeDefinitions
{
    public enum ChannelOperationStatusCode
    {
        RUN = 0x00,
        TEMP = 0x01,
        TIMER_RUN = 0x08,
        COOLING = 0x11,
        NO_TIP = 0x81,
        OFF = 0xff,
    }
}
