using System.Collections.Generic;
using FX971_DeviceCommunication.CodeDefinitions;

namespace FX971_DeviceCommunication.Interface
{
    /// <summary>
    /// The station's system settings, handed in by the caller. OutPutParameter maps each property
    /// name to its key (label) in the station's system file.
    /// </summary>
    public interface ISystemParameter
    {
        bool IsSleepEnabled { get; set; }
        int SleepActiveTime { get; set; }
        int SleepTemp { get; set; }
        bool IsAutoShutOffEnabled { get; set; }
        int AutoShutOffActiveTime { get; set; }
        bool IsErrorAlarmEnabled { get; set; }
        bool IsReadyAlarmEnabled { get; set; }
        int LowTempAlarm { get; set; }
        LockStatus PasswordLock { get; set; }
        bool OffsetLockOnPartialLock { get; set; }
        bool PresetSelectLockOnPartialLock { get; set; }
        bool TempSetLockOnPartialLock { get; set; }
        string Password { get; set; }
        TempUnit TempUnit { get; set; }
        Dictionary<string, string> OutPutParameter { get; }
        int SleepTempMin { get; }
        int SleepTempMax { get; }
        int LowTempAlarmMin { get; }
        int LowTempAlarmMax { get; }
    }
}
