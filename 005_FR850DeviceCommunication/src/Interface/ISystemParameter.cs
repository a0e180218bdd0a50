/*
 * Describes station-wide settings: start, shut-off and alarm switches, a lock state with five
 * per-setting partial-lock flags, a password and a temperature unit. As in the channel parameters,
 * actions are settable delegates that receive the object itself, and file writes return a string.
 * A read-only dictionary exposes output values.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FR850_DeviceCommunication.Interface
{
    public interface ISystemParameter
    {
        bool IsStandDetectAutoStartEnabled { get; set; }
        bool IsAutoShutOffEnabled { get; set; }
        int AutoShutOffActiveTime { get; set; }
        bool IsErrorAlarmEnabled { get; set; }
        bool IsReadyAlarmEnabled { get; set; }
        bool IsOperateStatusTransitBuzzerEnabled {get; set;}
        bool IsPresetLinkEnabled { get; set; }

        /// <summary>
        /// The five OnPartialLock flags sit beside PasswordLock, and this contract does not link
        /// their values to it.
        /// </summary>
        LockStatus PasswordLock { get; set; }
        bool OffsetLockOnPartialLock { get; set; }
        bool PresetSelectLockOnPartialLock { get; set; }
        bool TempSetLockOnPartialLock { get; set; }
        bool TimerSetLockOnPartialLock { get; set; }
        bool FlowSetLockOnPartialLock { get; set; }

        /// <summary>
        /// Password and IsPasswordSet are set independently, so nothing here keeps them consistent.
        /// </summary>
        string Password { get; set; }
        bool IsPasswordSet { get; set; }

        TempUnit TempUnit { get; set; }

        Action<ISystemParameter> SetSystemParameter { get; set; }
        Action<ISystemParameter, string> ReadParameterFile { get; set; }
        Action<ISystemParameter> SetTempMode { get; set; }
        Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }

        Dictionary<string, string> OutPutParameter { get; }
    }
}
