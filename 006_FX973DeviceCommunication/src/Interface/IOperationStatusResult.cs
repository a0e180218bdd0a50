/*
 * Carries a snapshot of station state: overall and per-channel operation and error status, the
 * station ID and version, grip IDs and sensors, temperature update intervals, sensor temperatures
 * and a vacuum level.
 */
using FX973_DeviceCommunication.CodeDefinitions;
using System;

namespace FX973_DeviceCommunication.Interface
{
    public interface IOperationStatusResult
    {
        OperationStatusCode OperationStatus { get; set; }
        ChannelOperationStatusCode Channel1OperationStatus { get; set; }
        ChannelOperationStatusCode Channel2OperationStatus { get; set; }
        ChannelOperationStatusCode Channel3OperationStatus { get; set; }
        ErrorStatus LastErrorStatus { get; set; }
        ErrorStatus Channel1ErrorStatus { get; set; }
        ErrorStatus Channel2ErrorStatus { get; set; }
        ErrorStatus Channel3ErrorStatus { get; set; }
        string Id { get; set; }

        string StationVersionInfo { get; set; }
        string Channel1GripId { get; set; }
        string Channel2GripId { get; set; }
        string Channel3GripId { get; set; }

        /// <summary>
        /// Unlike their neighbours these have no setter, so their values come from the
        /// implementation.
        /// </summary>
        int Channel1GripSensor { get; }
        int Channel2GripSensor { get; }
        int Channel3GripSensor { get; }

        string Channel1TemperatureUpdateInterval { get; set; }

        string Channel2TemperatureUpdateInterval { get; set; }
        string Channel3TemperatureUpdateInterval { get; set; }

        int Channel1SensorTemperature { get; set; }
        int Channel2SensorTemperature { get; set; }
        int Channel3SensorTemperature { get; set; }

        int VaccumLevel { get; set; }

        /// <summary>
        /// These are assignable delegates next to the settable Id and StationVersionInfo
        /// properties. The interface does not say whether invoking them writes those properties.
        /// </summary>
        Action<string> SetIndividualId { get; set; }
        Action<string> SetStationVersionInfo { get; set; }
    }
}
