/*
 * Error states by byte value, starting at zero with NOT_CONNECT; SubStatusErrorException uses NONE
 * when it is given no error state.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// エラーステータス
    /// </summary>
    public enum ErrorStatus
    {
        NOT_CONNECT  = 0x00,
        NONE    = 0x01,
        SENSOR  = 0x02,
        GRIP    = 0x03,
        H_SHORT = 0x04,
        BOT_LIM = 0x05,
        H_DRIVE = 0x06,
        SYSTEM  = 0x07,
        TRIGGER = 0x08
    }
}
