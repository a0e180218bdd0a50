namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Values are wire bytes taken from the first data byte of the operation status reply.
    /// </summary>
    public enum OperationStatusCode
    {
        None = 0x00,
        StandBy = 0x01,
        ShutOff = 0x02,
        Normal = 0x10,
        Stop = 0x11,
        Alarm = 0x12,
        LifeTimeOver = 0x13,
        PresetFunction = 0x20,
        SystemParameter = 0x21,
    }
}
