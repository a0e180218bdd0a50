namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// PortError is 0, so an unset ErrorStatus reads as PortError.
    /// </summary>
    public enum ErrorStatus
    {
        PortError = 0x00,
        NoError = 0x01,
        SensorError = 0x02,
        HeaterError = 0x03,
        GripError = 0x04,
        HeaterSwitchError = 0x05,
        ZeroCrossError = 0x06,
        NoConnection = 0x07,
        LeakageCurrentError = 0x08,
    }
}
