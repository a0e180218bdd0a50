namespace FX305_DeviceCommunication
{
    /// <summary>
    /// Control bytes that frame a message on the line.
    /// </summary>
    public enum ControlCharacter : byte
    {
        ETX = 0x03,
    }
}
