/*
 * Two-byte change codes that ModifyResult reads big-endian from the first two data bytes; for
 * example, bytes 0x01 0x02 give 0x0102, which is OFFSET.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// プロパティ変更結果
    /// </summary>
    public enum ModifyResultCode
    {
        ID              = 0x0001,
        CHANNEL_STAT    = 0x0002,
        GRIP_TYPE       = 0x0003,
        TIP_INFO        = 0x0004,
        OFFSET          = 0x0102,
        PRESET          = 0x0103,
        FILE            = 0x0401,
        MEAS_TEMP       = 0x0501,
        LEAK_VOLT       = 0x0502,
        TIP_EARTH_RES   = 0x0503,
        TEST_RESULT     = 0x0521
    }
}
