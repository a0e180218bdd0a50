/*
 * Collects one status snapshot: operation and channel states, the last error, the ID, version text
 * and three integer readings. It also carries three settable delegates for acting on the device,
 * plus a flag for a changed individual ID.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using System;

namespace FR850_DeviceCommunication.Interface
{
    public interface IOperationStatusResult
    {
        OperationStatusCode OperationStatus { get; set; }
        bool IsTempModeC { get; set; }
        ErrorStatus LastErrorStatus { get; set; }
        ChannelOperationStatusCode ChannelOperationStatus { get; set; }
        string Id { get; set; }
        string StationVersionInfo { get; set; }
        int SensorTemperature { get; set; }
        int TimerCount { get; set; }
        int SettingTemp { get; set; }
        /// <summary>
        /// These delegate properties are null until assigned, and invoking an unassigned one throws
        /// a NullReferenceException.
        /// </summary>
        Action<string> SetIndividualId { get; set; }
        Action<string> SetStationVersionInfo { get; set; }
        Action<ChangeModeCode> ChangeMode { get; set; }
        bool IsIndividualIdChanged { get; set; }
    }
}
