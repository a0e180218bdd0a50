/*
 * Sub status byte; CheckStatus accepts OK and MODIFY_OCCURED and throws on the rest.
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum SubStatusCode
    {
        OK = 0x00,
        BUSY = 0x08,
        ERR_OCCUR = 0x80,
        COM_NOT_EXEC = 0x88,
        MODIFY_OCCURED = 0xFF,
    }
}
