namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Command byte values sent to the station.
    /// </summary>
    public enum FxCommandCode
    {
        NOP = 0x10,
        GET = 0x54,
        PUT = 0x98,
    }
}
