/*
 * Maps the byte a channel reports for its operation state to named values;
 * IChannelOperationStatusResult and ModifyResultNotifyPropertyChanged hold one per channel.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// チャンネル状態
    /// </summary>
    public enum ChannelOperationStatusCode
    {
        RUN         = 0x00,
        TEMP        = 0x01,
        LEAK_VOLT   = 0x02,
        TIP_EARTH_RES   = 0x03,
        SLEEP       = 0x10,
        NO_GRIP     = 0x80,
        NO_TIP      = 0x81,
        HEATER_DRIVE_ERR    = 0x83,
        TRIGGER_ERR         = 0x84,
        OFF         = 0xFF
    }
}
