// Plain objects the library's caller hands in: each key in the station's files is the property's
// own name, and the ranges follow the unit. MainProc fills in the delegates.
using System;
using System.Collections.Generic;
using System.Linq;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Interface;

namespace FX973_DeviceCommunication.Example
{
    /// <summary>
    /// Only LowTempAlarm's limits depend on the unit here, while most of ChannelParameter's ranges
    /// do.
    /// </summary>
    public class SystemParameter : ISystemParameter
    {
        public bool IsSleepEnabled { get; set; }
        public bool IsAutoShutOffEnabled { get; set; }
        public int AutoShutOffActiveTime { get; set; }
        public bool IsErrorAlarmEnabled { get; set; }
        public bool IsReadyAlarmEnabled { get; set; }
        public int LowTempAlarm { get; set; }
        public LockStatus PasswordLock { get; set; }
        public bool OffsetLockOnPartialLock { get; set; }
        public bool PresetSelectLockOnPartialLock { get; set; }
        public bool TempSetLockOnPartialLock { get; set; }
        public string Password { get; set; }
        public bool IsPasswordSet { get; set; }
        public TempUnit TempUnit { get; set; }
        public string ActiveChannel { get; set; }
        /// <summary>
        /// ActiveChannel is parsed as an integer on every read, and its bits 1, 2 and 4 mark
        /// channels 1, 2 and 3. For example "5" (binary 101) makes channels 1 and 3 active and 2
        /// not. Null counts as "0", so all three are false, and a non-numeric string throws
        /// FormatException.
        /// </summary>
        public bool IsActiveChannel1 => (int.Parse(ActiveChannel ?? "0") & 1) != 0;
        public bool IsActiveChannel2 => (int.Parse(ActiveChannel ?? "0") & 2) != 0;
        public bool IsActiveChannel3 => (int.Parse(ActiveChannel ?? "0") & 4) != 0;
        public ChannelStatus SelectChannel { get; set; }
        public bool AutoChannelChange { get; set; }
        public VacuumMode VacuumMode { get; set; }
        public int VacuumTime { get; set; }
        public bool IsActiveChannelChanged { get; set; }
        /// <summary>
        /// The six delegates start null. Program calls SetSystemParameter, WriteParameterFile and
        /// ReadParameterFile on this object, which throw NullReferenceException if they are still
        /// unset then.
        /// </summary>
        public Action<ISystemParameter> SetSystemParameter { get; set; }
        public Action<ISystemParameter> SetActiveChannel { get; set; }
        public Action<ISystemParameter, string> ReadParameterFile { get; set; }
        public Action<ISystemParameter> SetTempMode { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
        /// <summary>
        /// Built once per instance from ISystemParameter's own writable, non-delegate properties,
        /// each mapped to its name. Delegates and get-only members are left out, so the template
        /// lists settings only.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } = Keys.Of(typeof(ISystemParameter));
        /// <summary>
        /// AutoShutOffActiveTime's limits, 30 to 60, hold for every unit; Program toggles between
        /// 45 and 40, both inside.
        /// </summary>
        public int AutoShutOffActiveTimeMin => 30;
        public int AutoShutOffActiveTimeMax => 60;
        /// <summary>
        /// LowTempAlarm runs from 0 to 500 under TempUnit.C, and from 32 to 932 otherwise.
        /// </summary>
        public int LowTempAlarmMin => TempUnit == TempUnit.C ? 0 : 32;
        public int LowTempAlarmMax => TempUnit == TempUnit.C ? 500 : 932;
    }

    /// <summary>
    /// Channels 1 to 3 each carry the same set of settings, told apart only by the name prefix. All
    /// of them share the single TempUnit and the ranges below.
    /// </summary>
    public class ChannelParameter : IChannelParameter
    {
        public int Channel1SettingTemp { get; set; }
        public int Channel1TempOffset { get; set; }
        public int Channel1Preset1 { get; set; }
        public int Channel1Preset2 { get; set; }
        public int Channel1Preset3 { get; set; }
        public int Channel1Preset4 { get; set; }
        public int Channel1Preset5 { get; set; }
        public int Channel1OperatePreset { get; set; }
        public bool IsChannel1Preset1Enabled { get; set; }
        public bool IsChannel1Preset2Enabled { get; set; }
        public bool IsChannel1Preset3Enabled { get; set; }
        public bool IsChannel1Preset4Enabled { get; set; }
        public bool IsChannel1Preset5Enabled { get; set; }
        public int Channel1SleepActiveTime { get; set; }
        public int Channel1SleepTemp { get; set; }
        public bool Channel1Sw { get; set; }
        public int Channel2SettingTemp { get; set; }
        public int Channel2TempOffset { get; set; }
        public int Channel2Preset1 { get; set; }
        public int Channel2Preset2 { get; set; }
        public int Channel2Preset3 { get; set; }
        public int Channel2Preset4 { get; set; }
        public int Channel2Preset5 { get; set; }
        public int Channel2OperatePreset { get; set; }
        public bool IsChannel2Preset1Enabled { get; set; }
        public bool IsChannel2Preset2Enabled { get; set; }
        public bool IsChannel2Preset3Enabled { get; set; }
        public bool IsChannel2Preset4Enabled { get; set; }
        public bool IsChannel2Preset5Enabled { get; set; }
        public int Channel2SleepActiveTime { get; set; }
        public int Channel2SleepTemp { get; set; }
        public bool Channel2Sw { get; set; }
        public int Channel3SettingTemp { get; set; }
        public int Channel3TempOffset { get; set; }
        public int Channel3Preset1 { get; set; }
        public int Channel3Preset2 { get; set; }
        public int Channel3Preset3 { get; set; }
        public int Channel3Preset4 { get; set; }
        public int Channel3Preset5 { get; set; }
        public int Channel3OperatePreset { get; set; }
        public bool IsChannel3Preset1Enabled { get; set; }
        public bool IsChannel3Preset2Enabled { get; set; }
        public bool IsChannel3Preset3Enabled { get; set; }
        public bool IsChannel3Preset4Enabled { get; set; }
        public bool IsChannel3Preset5Enabled { get; set; }
        public int Channel3SleepActiveTime { get; set; }
        public int Channel3SleepTemp { get; set; }
        public bool Channel3Sw { get; set; }
        /// <summary>
        /// Per-channel change flags. Program sets CH2_SetTemp_Changed before calling
        /// SetSettingTemp, and nothing in this file clears them.
        /// </summary>
        public bool CH1_SetTemp_Changed { get; set; }
        public bool CH2_SetTemp_Changed { get; set; }
        public bool CH3_SetTemp_Changed { get; set; }
        public bool CH1_OffsetTemp_Changed { get; set; }
        public bool CH2_OffsetTemp_Changed { get; set; }
        public bool CH3_OffsetTemp_Changed { get; set; }
        public TempUnit TempUnit { get; set; }
        /// <summary>
        /// The nine delegates start null. Program calls SetPreset with "02" and "3" and then asks
        /// the station for the operation preset of "02".
        /// </summary>
        public Action<string, string> SetPreset { get; set; }
        public Action<IChannelParameter> SetChannelParameter { get; set; }
        public Action<IChannelParameter> SetTempOffset { get; set; }
        public Action<IChannelParameter> SetSettingTemp { get; set; }
        /// <summary>
        /// Program flips Channel3Sw in the object first and then passes ChannelStatus.CH3 along
        /// with it.
        /// </summary>
        public Action<IChannelParameter, ChannelStatus> SetChannelSwitch { get; set; }
        public Action<IChannelParameter> SetAutoCalibChannelParameter { get; set; }
        public Action<IChannelParameter, string> ReadParameterFile { get; set; }
        public Func<IChannelParameter, string, string> WriteParameterFile { get; set; }
        public Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }
        /// <summary>
        /// Same filter as the system keys, applied to IChannelParameter.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } = Keys.Of(typeof(IChannelParameter));
        /// <summary>
        /// The set temperature runs from 50 to 500 under TempUnit.C, else from 122 to 932. Presets
        /// share this range, and the sleep temperature runs from 0 or 32 up to the same maximum.
        /// </summary>
        public int SettingTempMin => TempUnit == TempUnit.C ? 50 : 122;
        public int SettingTempMax => TempUnit == TempUnit.C ? 500 : 932;
        /// <summary>
        /// The offset is ±50 under TempUnit.C, and ±90 otherwise.
        /// </summary>
        public int TempOffsetMin => TempUnit == TempUnit.C ? -50 : -90;
        public int TempOffsetMax => TempUnit == TempUnit.C ? 50 : 90;
        public int PresetTempMin => SettingTempMin;
        public int PresetTempMax => SettingTempMax;
        /// <summary>
        /// Sleep time runs from 1 to 29 in every unit.
        /// </summary>
        public int SleepActiveTimeMin => 1;
        public int SleepActiveTimeMax => 29;
        public int SleepTempMin => TempUnit == TempUnit.C ? 0 : 32;
        public int SleepTempMax => SettingTempMax;
    }

    /// <summary>
    /// Holds one set of status values per channel for channels 1 to 3. Program copies the
    /// per-channel values into a snapshot once the last sensor list arrives.
    /// </summary>
    public class OperationStatusResult : IOperationStatusResult
    {
        public OperationStatusCode OperationStatus { get; set; }
        public ChannelOperationStatusCode Channel1OperationStatus { get; set; }
        public ChannelOperationStatusCode Channel2OperationStatus { get; set; }
        public ChannelOperationStatusCode Channel3OperationStatus { get; set; }
        public ErrorStatus LastErrorStatus { get; set; }
        public ErrorStatus Channel1ErrorStatus { get; set; }
        public ErrorStatus Channel2ErrorStatus { get; set; }
        public ErrorStatus Channel3ErrorStatus { get; set; }
        public string Id { get; set; }
        public string StationVersionInfo { get; set; }
        public string Channel1GripId { get; set; }
        public string Channel2GripId { get; set; }
        public string Channel3GripId { get; set; }
        /// <summary>The grips in use carry two sensors each.</summary>
        public int Channel1GripSensor => GripSensorCode.SENSOR2;
        public int Channel2GripSensor => GripSensorCode.SENSOR2;
        public int Channel3GripSensor => GripSensorCode.SENSOR2;
        /// <summary>
        /// Kept as strings; Program prints them as they stand.
        /// </summary>
        public string Channel1TemperatureUpdateInterval { get; set; }
        public string Channel2TemperatureUpdateInterval { get; set; }
        public string Channel3TemperatureUpdateInterval { get; set; }
        public int Channel1SensorTemperature { get; set; }
        public int Channel2SensorTemperature { get; set; }
        public int Channel3SensorTemperature { get; set; }
        /// <summary>
        /// Program prints it under the label "vacuum".
        /// </summary>
        public int VaccumLevel { get; set; }
        /// <summary>
        /// Program calls SetIndividualId and then compares Id with the id it reads from the station
        /// directly.
        /// </summary>
        public Action<string> SetIndividualId { get; set; }
        public Action<string> SetStationVersionInfo { get; set; }
    }

    public class AutoCalibration : IAutoCalibration
    {
        public AutoCalibrationProgressState DisplayState { get; set; }
        public string DisplayTime { get; set; }
        public string Result { get; set; }
        public int? MeasurementTemp { get; set; }
        public int? Offset { get; set; }
        public string LeakVolt { get; set; }
        public string TipEarthRes { get; set; }

        /// <summary>Called when the station changed its grip, id or files: the caller's display restarts.</summary>
        public void CheckAutoCalState()
        {
            // Resets only DisplayState; time, result and measurements keep their last values.
            DisplayState = AutoCalibrationProgressState.Startup;
        }
    }

    public static class Keys
    {
        /// <summary>The settings (writable, not delegates) by name; also the parameter-file template.</summary>
        public static Dictionary<string, string> Of(Type type)
        {
            // GetProperties on an interface type returns only what that interface declares.
            // Writable, non-delegate properties are kept and mapped to their own names, so a
            // settable int property X gives X→X, while an Action property is dropped.
            return type.GetProperties().Where(x => x.CanWrite && !typeof(Delegate).IsAssignableFrom(x.PropertyType))
                .ToDictionary(x => x.Name, x => x.Name);
        }

        public static string Template(Dictionary<string, string> keys)
        {
            // Each value becomes "value=0" plus CRLF, in the dictionary's order, and an empty
            // dictionary gives "". Unlike the FX305 template, no value is filtered out.
            return string.Concat(keys.Values.Select(x => x + "=0\r\n"));
        }
    }
}
