/*
 * Two bulk transfer modes, Single with value 0 and List with value 1.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// バルク送受信のモード
    /// </summary>
    public enum SensorTemperatureGetMode
    {
        Single,
        List
    }
}
