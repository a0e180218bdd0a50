/*
 * Declares a device status snapshot with operation, error and channel codes, ID and version
 * strings, sensor and set temperatures with unit, and heater operation time.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using System;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// ステータス取得 クラスインターフェース
    /// </summary>
    public interface IOperationStatusResult
    {
        OperationStatusCode OperationStatus { get; set; }
        ErrorStatus LastErrorStatus { get; set; }
        ChannelStatusCode ChannelStatus { get; set; }
        string Id { get; set; }
        string StationVersionInfo { get; set; }
        int SensorTemperature { get; set; }
        int SettingTemperature { get; set; }
        TempUnit TempUnit { get; set; }
        /// <summary>
        /// Callback slots assigned from outside; each takes a single string, for version info and
        /// individual ID.
        /// </summary>
        Action<string> SetStationVersionInfo { get; set; }
        Action<string> SetIndividualId { get; set; }
        int HeaterOperationTime { get; set; }
    }
}
