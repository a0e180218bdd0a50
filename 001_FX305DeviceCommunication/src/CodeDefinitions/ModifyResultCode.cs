/*
 * Each value equals the two-byte address of a FxCommunicator request, e.g. FILE 0x0401 for
 * GetFile.
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum ModifyResultCode
    {
        GRIP_TYPE    = 0x0003,
        FILE         = 0x0401,
        MEAS_TEMP    = 0x0501,
        LEAK_VOLT    = 0x0502,
        TIP_EARTH_RES= 0x0503,
    }
}
