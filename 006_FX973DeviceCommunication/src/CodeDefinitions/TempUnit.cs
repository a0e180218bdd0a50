namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 温度単位
    /// </summary>
    public enum TempUnit
    {
        /// <summary>
        /// Celsius is the default value, 0.
        /// </summary>
        C,
        F
    }
}
