/*
 * Describes station-wide settings: sleep, auto shut-off, alarms, a password lock with partial-lock
 * options, the temperature unit, the active and selected channel, automatic channel change and
 * vacuum. Like IChannelParameter, its send, read and write behaviour comes as assignable delegates
 * that are handed the object itself. It also exposes get-only ranges for the menu values.
 */
using FX973_DeviceCommunication;
using FX973_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX973_DeviceCommunication.Interface
{
    public interface ISystemParameter
    {
        #region [ open parameter ]
        bool IsSleepEnabled { get; set; }
        bool IsAutoShutOffEnabled{ get; set; }
        int AutoShutOffActiveTime { get; set; }
        bool IsErrorAlarmEnabled { get; set; }
        bool IsReadyAlarmEnabled { get; set; }
        int LowTempAlarm { get; set; }

        /// <summary>
        /// The three OnPartialLock flags are independent properties, and nothing in the interface
        /// links them to PasswordLock's value.
        /// </summary>
        LockStatus PasswordLock { get; set; }
        bool OffsetLockOnPartialLock { get; set; }
        bool PresetSelectLockOnPartialLock { get; set; }
        bool TempSetLockOnPartialLock { get; set; }

        /// <summary>
        /// Password and IsPasswordSet are both settable, and nothing here keeps them in step.
        /// </summary>
        string Password { get; set; }
        bool IsPasswordSet { get; set; }

        TempUnit TempUnit { get; set; }

        string ActiveChannel { get; set; }
        /// <summary>
        /// These three flags are get-only, so they change only through other members of the
        /// implementation.
        /// </summary>
        bool IsActiveChannel1 { get; }
        bool IsActiveChannel2 { get; }
        bool IsActiveChannel3 { get; }
        ChannelStatus SelectChannel { get; set; }

        bool AutoChannelChange { get; set; }

        VacuumMode VacuumMode { get; set; }
        int VacuumTime { get; set; }

        #endregion

        /// <summary>
        /// Settable, unlike the Changed flags in IChannelParameter, so callers can reset it
        /// themselves.
        /// </summary>
        bool IsActiveChannelChanged { get; set; }

        Action<ISystemParameter> SetSystemParameter { get; set; }
        Action<ISystemParameter> SetActiveChannel { get; set; }
        Action<ISystemParameter, string> ReadParameterFile { get; set; }
        Action<ISystemParameter> SetTempMode { get; set; }
        Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }

        Dictionary<string, string> OutPutParameter { get; }

        #region [ menu value range ]
        /// <summary>
        /// Read-only bounds for menu input; the setters above do not enforce them.
        /// </summary>
        int AutoShutOffActiveTimeMin { get; }
        int AutoShutOffActiveTimeMax { get; }
        int LowTempAlarmMin { get; }
        int LowTempAlarmMax { get; }
        #endregion
    }
}
