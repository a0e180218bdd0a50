/*
 * Selects the sensor byte GetSensorTemperature sends: Single 0x00, List 0x01.
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum SensorTemperatureGetMode
    {
        Single,
        List
    }
}
