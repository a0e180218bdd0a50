/*
 * Describes settable system parameters covering solder type and pot size, life and shut-off
 * timers, ready alarm, password locks and temperature unit, plus delegate slots for applying them
 * and for parameter files.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// 設定パラメータ クラスインターフェース
    /// </summary>
    public interface ISystemParameter
    {
        SolderType SolderTypeParam { get; set; }
        string SolderPotSizeParam { get; set; }
        bool IsLifeTimerEnabled { get; set; }
        int LifeTimerTime { get; set; }
        bool IsShutOffTimerEnabled { get; set; }
        string ShutOffTimerTime { get; set; }
        bool IsReadyAlarmEnabled { get; set; }
        LockStatus PasswordLock { get; set; }
        /// <summary>
        /// Three per-feature flags qualifying the partial lock state.
        /// </summary>
        bool OffsetLockOnPartialLock { get; set; }
        bool PresetSelectLockOnPartialLock { get; set; }
        bool TempSetLockOnPartialLock { get; set; }
        string Password { get; set; }
        bool IsPasswordSet { get; set; }
        TempUnit TempUnit { get; set; }
        /// <summary>
        /// Each delegate takes the target parameter object as its first argument, so one assigned
        /// implementation can serve any instance.
        /// </summary>
        Action<ISystemParameter> SetSystemParameter { get; set; }
        Action<ISystemParameter, string> ReadParameterFile { get; set; }
        Action<ISystemParameter> SetTempMode { get; set; }
        Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
        /// <summary>
        /// Getter only, so callers can read or edit entries but can't replace the dictionary
        /// itself.
        /// </summary>
        Dictionary<string, string> OutPutParameter { get; }
    }
}
