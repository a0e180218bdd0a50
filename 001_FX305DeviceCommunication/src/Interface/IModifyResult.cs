/*
 * String values MainProc refreshes when the station reports a change: grip, update interval,
 * measurements.
 */
namespace FX305_DeviceCommunication.Interface
{
    public interface IModifyResult
    {
        string GripId { get; set; }
        string TemperatureUpdateInterval { get; set; }
        string MeasurementTemperature { get; set; }
        string LeakVolt { get; set; }
        string TipEarthResistance { get; set; }
    }
}
