// Plain objects the library's caller hands in: each key in the station's files is the property's
// own name, and the ranges follow the unit. MainProc fills in the delegates.
using System;
using System.Collections.Generic;
using System.Linq;
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Interface;

namespace FR850_DeviceCommunication.Example
{
    /// <summary>
    /// Plain auto-properties with no range checks, so any value can be assigned; the delegate
    /// properties stay null until something assigns them.
    /// </summary>
    public class SystemParameter : ISystemParameter
    {
        public bool IsStandDetectAutoStartEnabled { get; set; }
        public bool IsAutoShutOffEnabled { get; set; }
        public int AutoShutOffActiveTime { get; set; }
        public bool IsErrorAlarmEnabled { get; set; }
        public bool IsReadyAlarmEnabled { get; set; }
        public bool IsOperateStatusTransitBuzzerEnabled { get; set; }
        public bool IsPresetLinkEnabled { get; set; }
        public LockStatus PasswordLock { get; set; }
        public bool OffsetLockOnPartialLock { get; set; }
        public bool PresetSelectLockOnPartialLock { get; set; }
        public bool TempSetLockOnPartialLock { get; set; }
        public bool TimerSetLockOnPartialLock { get; set; }
        public bool FlowSetLockOnPartialLock { get; set; }
        public string Password { get; set; }
        public bool IsPasswordSet { get; set; }
        public TempUnit TempUnit { get; set; }
        /// <summary>
        /// These five members are delegates, so Keys.Of leaves them out of OutPutParameter and the
        /// template.
        /// </summary>
        public Action<ISystemParameter> SetSystemParameter { get; set; }
        public Action<ISystemParameter, string> ReadParameterFile { get; set; }
        public Action<ISystemParameter> SetTempMode { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
        /// <summary>
        /// Built per instance from the properties declared on ISystemParameter, not on this class;
        /// reflection on an interface type leaves out the properties of interfaces it inherits.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } = Keys.Of(typeof(ISystemParameter));
    }

    /// <summary>
    /// Holds channel settings for the current set point, five presets and five link presets. The
    /// Min and Max properties below give each range for the current TempUnit.
    /// </summary>
    public class ChannelParameter : IChannelParameter
    {
        public int SettingTemp { get; set; }
        public int TempOffset { get; set; }
        public int Flow { get; set; }
        public int Timer { get; set; }
        public TimerMode TimerMode { get; set; }
        public int Preset1Temp { get; set; }
        public int Preset1Flow { get; set; }
        public int Preset1Timer { get; set; }
        public TimerMode Preset1TimerMode { get; set; }
        public int Preset2Temp { get; set; }
        public int Preset2Flow { get; set; }
        public int Preset2Timer { get; set; }
        public TimerMode Preset2TimerMode { get; set; }
        public int Preset3Temp { get; set; }
        public int Preset3Flow { get; set; }
        public int Preset3Timer { get; set; }
        public TimerMode Preset3TimerMode { get; set; }
        public int Preset4Temp { get; set; }
        public int Preset4Flow { get; set; }
        public int Preset4Timer { get; set; }
        public TimerMode Preset4TimerMode { get; set; }
        public int Preset5Temp { get; set; }
        public int Preset5Flow { get; set; }
        public int Preset5Timer { get; set; }
        public TimerMode Preset5TimerMode { get; set; }
        public int OperatePreset { get; set; }
        public int NumberOfLinkPreset { get; set; }
        public PresetDefinition LinkPreset1 { get; set; }
        public PresetDefinition LinkPreset2 { get; set; }
        public PresetDefinition LinkPreset3 { get; set; }
        public PresetDefinition LinkPreset4 { get; set; }
        public PresetDefinition LinkPreset5 { get; set; }
        public TempUnit TempUnit { get; set; }
        public Action<string> SetPreset { get; set; }
        public Action<IChannelParameter> SetChannelParameter { get; set; }
        public Action<IChannelParameter> SetAutoCalibChannelParameter { get; set; }
        public Action<IChannelParameter, string> ReadParameterFile { get; set; }
        public Func<IChannelParameter, string, string> WriteParameterFile { get; set; }
        public Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }
        public Dictionary<string, string> OutPutParameter { get; } = Keys.Of(typeof(IChannelParameter));
        /// <summary>
        /// Any TempUnit other than C takes the second set: 100 to 500 becomes 212 to 932, which are
        /// the same temperatures in Fahrenheit (100 °C = 212 °F, 500 °C = 932 °F).
        /// </summary>
        public int SettingTempMin => TempUnit == TempUnit.C ? 100 : 212;
        public int SettingTempMax => TempUnit == TempUnit.C ? 500 : 932;
        /// <summary>
        /// An offset is a temperature difference, so it scales by 1.8 without the 32 shift: ±50
        /// becomes ±90.
        /// </summary>
        public int TempOffsetMin => TempUnit == TempUnit.C ? -50 : -90;
        public int TempOffsetMax => TempUnit == TempUnit.C ? 50 : 90;
        /// <summary>
        /// The flow and timer ranges do not depend on TempUnit.
        /// </summary>
        public int FlowMin => 1;
        public int FlowMax => 100;
        public int TimerMin => 0;
        public int TimerMax => 999;
        /// <summary>
        /// Presets share the set-point range, so they follow TempUnit too.
        /// </summary>
        public int PresetTempMin => SettingTempMin;
        public int PresetTempMax => SettingTempMax;
    }

    /// <summary>
    /// Holds the progress fields for the auto-calibration display; the two readings are nullable
    /// and stay null until set.
    /// </summary>
    public class AutoCalibration : IAutoCalibration
    {
        public AutoCalibrationProgressState DisplayState { get; set; }
        public string DisplayTime { get; set; }
        public string Result { get; set; }
        public int? MeasurementTemp { get; set; }
        public int? Offset { get; set; }

        /// <summary>Called when the station changed its grip or files: the caller's display restarts.</summary>
        public void CheckAutoCalState()
        {
            // Only DisplayState is reset; DisplayTime, Result and the readings keep their last
            // values.
            DisplayState = AutoCalibrationProgressState.Startup;
        }
    }

    public static class Keys
    {
        /// <summary>The settings (writable, not delegates) by name; also the parameter-file template.</summary>
        public static Dictionary<string, string> Of(Type type)
        {
            // CanWrite drops get-only properties, and the Delegate check drops every Action and
            // Func property, since both derive from Delegate. Each remaining name maps to itself.
            return type.GetProperties().Where(x => x.CanWrite && !typeof(Delegate).IsAssignableFrom(x.PropertyType))
                .ToDictionary(x => x.Name, x => x.Name);
        }

        public static string Template(Dictionary<string, string> keys)
        {
            // Each key becomes one line "Name=0\r\n", in the dictionary's enumeration order. Keys
            // SettingTemp and Flow give "SettingTemp=0\r\nFlow=0\r\n", and an empty dictionary
            // gives an empty string.
            return string.Concat(keys.Values.Select(x => x + "=0\r\n"));
        }
    }
}
