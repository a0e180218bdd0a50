/*
 * Holds per-channel operation status, grip ID and update interval for three channels, plus one
 * measurement temperature tagged with a channel, leak voltage and tip-earth resistance.
 */
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Interface
{
    public interface IModifyResult
    {
        ChannelOperationStatusCode Channel1OperationStatus { get; set; }

        ChannelOperationStatusCode Channel2OperationStatus { get; set; }
        ChannelOperationStatusCode Channel3OperationStatus { get; set; }

        /// <summary>
        /// Grip IDs, intervals and the measured values are kept as text, so any numeric parsing is
        /// up to the reader.
        /// </summary>
        string Channel1GripId { get; set; }
        string Channel2GripId { get; set; }
        string Channel3GripId { get; set; }

        string Channel1TemperatureUpdateInterval { get; set; }

        string Channel2TemperatureUpdateInterval { get; set; }
        string Channel3TemperatureUpdateInterval { get; set; }

        string MeasurementTemperature { get; set; }
        ChannelStatus MeasureChannel { get; set; }
        string LeakVolt { get; set; }
        string TipEarthResistance { get; set; }
    }
}
