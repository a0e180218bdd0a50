namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Each reply code is its command code plus one.
    /// </summary>
    public enum FxCommandResponseCode
    {
        NOP_RET = 0x11,
        GET_RET = 0x55,
        PUT_RET = 0x99,
    }
}
