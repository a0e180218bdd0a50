namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Values are wire bytes of the channel status reply; 0x00 is the steady state and has no name.
    /// </summary>
    public enum ChannelStatusCode
    {
        ChangeNormalMode = 0x01,
        SwitchingSensorType = 0x02,
    }
}
