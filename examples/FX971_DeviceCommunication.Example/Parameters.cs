// Plain objects the library's caller hands in: the settings (each key in the station's files is the
// property's own name, and the ranges follow the unit) and the logger.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FX971_DeviceCommunication.CodeDefinitions;
using FX971_DeviceCommunication.Interface;

namespace FX971_DeviceCommunication.Example
{
    /// <summary>Hands the library's log (frames written and read, file transfers) on to Trace.</summary>
    public class TraceLogger : IDeviceCommunicationLogger
    {
        /// <summary>
        /// Trace.WriteLine with a category writes "Debug: message" or "Info: message". Only the
        /// listeners registered with Trace receive it.
        /// </summary>
        public void Debug(object message) => Trace.WriteLine(message, "Debug");
        public void Info(object message) => Trace.WriteLine(message, "Info");
    }

    public class SystemParameter : ISystemParameter
    {
        public bool IsSleepEnabled { get; set; }
        public int SleepActiveTime { get; set; }
        public int SleepTemp { get; set; }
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
        public TempUnit TempUnit { get; set; }
        /// <summary>
        /// Built once per instance by reflection: every property that ISystemParameter itself
        /// declares maps to its own name. Properties declared only in this class, such as the
        /// ranges below, are not keys unless the interface declares them too.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } =
            typeof(ISystemParameter).GetProperties().ToDictionary(x => x.Name, x => x.Name);
        /// <summary>
        /// TempUnit.C selects the first value and every other unit the second, so SleepTemp runs
        /// from 200 to 300 or from 392 to 572.
        /// </summary>
        public int SleepTempMin => TempUnit == TempUnit.C ? 200 : 392;
        public int SleepTempMax => TempUnit == TempUnit.C ? 300 : 572;
        /// <summary>
        /// LowTempAlarm runs from 30 to 150 under TempUnit.C, and from 86 to 302 otherwise.
        /// </summary>
        public int LowTempAlarmMin => TempUnit == TempUnit.C ? 30 : 86;
        public int LowTempAlarmMax => TempUnit == TempUnit.C ? 150 : 302;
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
        /// Same reflection as the system keys, over IChannelParameter's own properties.
        /// </summary>
        public Dictionary<string, string> OutPutParameter { get; } =
            typeof(IChannelParameter).GetProperties().ToDictionary(x => x.Name, x => x.Name);
        /// <summary>
        /// SettingTemp runs from 200 to 450 under TempUnit.C, else from 392 to 842; presets share
        /// this range, and offsets are ±50 or ±90.
        /// </summary>
        public int SettingTempMin => TempUnit == TempUnit.C ? 200 : 392;
        public int SettingTempMax => TempUnit == TempUnit.C ? 450 : 842;
        public int TempOffsetMin => TempUnit == TempUnit.C ? -50 : -90;
        public int TempOffsetMax => TempUnit == TempUnit.C ? 50 : 90;
        public int PresetTempMin => SettingTempMin;
        public int PresetTempMax => SettingTempMax;
    }
}
