namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// グリップのセンサ数
    /// </summary>
    public static class GripSensorCode
    {
        /// <summary>
        /// Int constants, compared with the int ChannelNGripSensor values of
        /// IOperationStatusResult: a grip without sensor, or with a second sensor.
        /// </summary>
        public const int NONE = 0;
        public const int SENSOR2 = 2;
    }
}
