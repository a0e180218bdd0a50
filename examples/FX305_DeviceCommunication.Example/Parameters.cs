// Plain objects the library's caller hands in; MainProc fills in their delegates. The keys in the
// station's files come from the library's OutPutParameterGetter, the ranges follow the unit.
using System;
using System.Collections.Generic;
using System.Linq;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Helper;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication.Example
{
    public class StationStatus : IOperationStatusResult
    {
        public OperationStatusCode OperationStatus { get; set; }
        public ErrorStatus LastErrorStatus { get; set; }
        public ChannelStatusCode ChannelStatus { get; set; }
        public string Id { get; set; }
        public string StationVersionInfo { get; set; }
        public int SensorTemperature { get; set; }
        public int SettingTemperature { get; set; }
        public TempUnit TempUnit { get; set; }
        /// <summary>
        /// Not assigned in this file; Program invokes SetIndividualId directly, so it throws
        /// NullReferenceException if it is still null at that point.
        /// </summary>
        public Action<string> SetStationVersionInfo { get; set; }
        public Action<string> SetIndividualId { get; set; }
        public int HeaterOperationTime { get; set; }
    }

    public class SystemParameter : ISystemParameter
    {
        public SolderType SolderTypeParam { get; set; }
        public string SolderPotSizeParam { get; set; }
        public bool IsLifeTimerEnabled { get; set; }
        public int LifeTimerTime { get; set; }
        public bool IsShutOffTimerEnabled { get; set; }
        public string ShutOffTimerTime { get; set; }
        public bool IsReadyAlarmEnabled { get; set; }
        public LockStatus PasswordLock { get; set; }
        public bool OffsetLockOnPartialLock { get; set; }
        public bool PresetSelectLockOnPartialLock { get; set; }
        public bool TempSetLockOnPartialLock { get; set; }
        public string Password { get; set; }
        public bool IsPasswordSet { get; set; }
        public TempUnit TempUnit { get; set; }
        /// <summary>
        /// The five delegates start null. Program calls SetSystemParameter, WriteParameterSaveFile
        /// and ReadParameterFile on this object, so those must be set before that.
        /// </summary>
        public Action<ISystemParameter> SetSystemParameter { get; set; }
        public Action<ISystemParameter, string> ReadParameterFile { get; set; }
        public Action<ISystemParameter> SetTempMode { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
        /// <summary>
        /// Expression-bodied: each read goes to OutPutParameterGetter.SystemParameter, and the
        /// instance keeps no copy.
        /// </summary>
        public Dictionary<string, string> OutPutParameter => OutPutParameterGetter.SystemParameter;
    }

    public class ChannelParameter : IChannelParameter
    {
        public int SettingTemp { get; set; }
        public int TempOffset { get; set; }
        public int Preset1 { get; set; }
        public int Preset2 { get; set; }
        public int Preset3 { get; set; }
        public int Preset4 { get; set; }
        public int Preset5 { get; set; }
        public int OperatePreset { get; set; }
        public bool IsPreset1Enabled { get; set; }
        public bool IsPreset2Enabled { get; set; }
        public bool IsPreset3Enabled { get; set; }
        public bool IsPreset4Enabled { get; set; }
        public bool IsPreset5Enabled { get; set; }
        public TempUnit TempUnit { get; set; }
        /// <summary>
        /// The four delegates start null. Program calls SetChannelParameter, WriteParameterSaveFile
        /// and ReadParameterFile on this object.
        /// </summary>
        public Action<IChannelParameter> SetChannelParameter { get; set; }
        public Action<IChannelParameter, string> ReadParameterFile { get; set; }
        public Func<IChannelParameter, string, string> WriteParameterFile { get; set; }
        public Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }
        public Dictionary<string, string> OutPutParameter => OutPutParameterGetter.ChannelParameter;
        /// <summary>
        /// True only for TempUnit.Fahrenheit; any other unit selects the second value of each range
        /// below.
        /// </summary>
        private bool IsF => TempUnit == TempUnit.Fahrenheit;
        /// <summary>
        /// SettingTemp runs from 400 to 990 under Fahrenheit and from 200 to 530 under any other
        /// unit, so changing TempUnit moves the limits at once.
        /// </summary>
        public int SettingTempMin => IsF ? 400 : 200;
        public int SettingTempMax => IsF ? 990 : 530;
        /// <summary>
        /// The offset range is symmetric: ±90 under Fahrenheit, ±50 otherwise.
        /// </summary>
        public int TempOffsetMin => IsF ? -90 : -50;
        public int TempOffsetMax => IsF ? 90 : 50;
        /// <summary>
        /// Presets share the set-temperature range, e.g. 200 to 530 when the unit is not
        /// Fahrenheit.
        /// </summary>
        public int PresetTempMin => SettingTempMin;
        public int PresetTempMax => SettingTempMax;
    }

    public class AutoCalibration : IAutoCalibration
    {
        public void CheckAutoCalState()
        {
        }
    }

    public static class Template
    {
        /// <summary>
        /// A parameter file with every label and a placeholder value, one line each, which the
        /// Write delegates fill in.
        /// </summary>
        public static string Of(params Dictionary<string, string>[] maps)
        {
            // Uses only the maps' values (the labels), in each map's enumeration order and map
            // after map. It drops any value equal to "TempUnit" and writes each remaining one as
            // "label=0" plus CRLF. For example, values A and TempUnit followed by B give
            // "A=0\r\nB=0\r\n". No maps or empty maps give "", and a label present in two maps
            // appears twice.
            return string.Concat(maps.SelectMany(x => x.Values).Where(x => x != "TempUnit").Select(x => x + "=0\r\n"));
        }
    }
}
