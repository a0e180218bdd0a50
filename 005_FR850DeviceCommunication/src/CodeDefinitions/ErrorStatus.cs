/*
 * Error states with explicit byte values; zero is NOT_CONNECT, so a default-initialized value
 * reads NOT_CONNECT, not NONE.
 */
namespace FR850_DeviceCommunication.CodeDefinitions
{
    public enum ErrorStatus
    {
        NOT_CONNECT = 0x00,
        NONE = 0x01,
        SENSOR = 0x02,
        GRIP = 0x03,
        H_SHORT = 0x04,
        BOT_LIM = 0x05,
        SYSTEM = 0x06,
        PUMP = 0x07,
    }
}
