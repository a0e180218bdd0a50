/*
 * Describes the editable settings of a three-channel station. Each channel has a setpoint, an
 * offset, five preset values with their own enable flags, an operate preset, a sleep time and
 * temperature, and an on/off flag, and all channels share one temperature unit. Sending, reading
 * and writing are not methods but assignable delegate properties, so that behaviour is supplied
 * from outside and is handed the parameter object itself. Get-only min/max pairs give the allowed
 * menu ranges, and get-only flags report changes to each channel's setpoint and offset.
 */
using FX973_DeviceCommunication;
using FX973_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX973_DeviceCommunication.Interface
{
    public interface IChannelParameter
    {
        #region [ open parameter ]

        /// <summary>
        /// Channel 1 block: channels 2 and 3 repeat these sixteen members in the same order, so a
        /// change to one block normally has to be mirrored in the other two.
        /// </summary>
        int Channel1SettingTemp { get; set; }
        int Channel1TempOffset { get; set; }
        int Channel1Preset1 { get; set; }
        int Channel1Preset2 { get; set; }
        int Channel1Preset3 { get; set; }
        int Channel1Preset4 { get; set; }
        int Channel1Preset5 { get; set; }
        int Channel1OperatePreset { get; set; }
        /// <summary>
        /// Each preset value has a separate enable flag, and nothing in the type ties a preset to
        /// its flag.
        /// </summary>
        bool IsChannel1Preset1Enabled { get; set; }
        bool IsChannel1Preset2Enabled { get; set; }
        bool IsChannel1Preset3Enabled { get; set; }
        bool IsChannel1Preset4Enabled { get; set; }
        bool IsChannel1Preset5Enabled { get; set; }
        int Channel1SleepActiveTime { get; set; }
        int Channel1SleepTemp { get; set; }
        bool Channel1Sw { get; set; }

        int Channel2SettingTemp { get; set; }
        int Channel2TempOffset { get; set; }
        int Channel2Preset1 { get; set; }
        int Channel2Preset2 { get; set; }
        int Channel2Preset3 { get; set; }
        int Channel2Preset4 { get; set; }
        int Channel2Preset5 { get; set; }
        int Channel2OperatePreset { get; set; }
        bool IsChannel2Preset1Enabled { get; set; }
        bool IsChannel2Preset2Enabled { get; set; }
        bool IsChannel2Preset3Enabled { get; set; }
        bool IsChannel2Preset4Enabled { get; set; }
        bool IsChannel2Preset5Enabled { get; set; }
        int Channel2SleepActiveTime { get; set; }
        int Channel2SleepTemp { get; set; }
        bool Channel2Sw { get; set; }

        int Channel3SettingTemp { get; set; }
        int Channel3TempOffset { get; set; }
        int Channel3Preset1 { get; set; }
        int Channel3Preset2 { get; set; }
        int Channel3Preset3 { get; set; }
        int Channel3Preset4 { get; set; }
        int Channel3Preset5 { get; set; }
        int Channel3OperatePreset { get; set; }
        bool IsChannel3Preset1Enabled { get; set; }
        bool IsChannel3Preset2Enabled { get; set; }
        bool IsChannel3Preset3Enabled { get; set; }
        bool IsChannel3Preset4Enabled { get; set; }
        bool IsChannel3Preset5Enabled { get; set; }
        int Channel3SleepActiveTime { get; set; }
        int Channel3SleepTemp { get; set; }
        bool Channel3Sw { get; set; }

        /// <summary>
        /// ISystemParameter declares a TempUnit of the same type, so a class implementing both
        /// interfaces can satisfy both with one public property.
        /// </summary>
        TempUnit TempUnit { get; set; }

        #endregion

        /// <summary>
        /// Unlike the other setters, SetPreset is not handed the parameter object, so everything it
        /// needs must come through its two string arguments.
        /// </summary>
        Action<string, string> SetPreset { get; set; }

        /// <summary>
        /// These are delegate properties that are assigned at run time. Invoking one that was never
        /// assigned throws a NullReferenceException unless the caller uses ?.Invoke. Each delegate
        /// receives the parameter object so it can read the current values.
        /// </summary>
        Action<IChannelParameter> SetChannelParameter { get; set; }
        Action<IChannelParameter> SetTempOffset { get; set; }
        Action<IChannelParameter> SetSettingTemp { get; set; }

        /// <summary>
        /// The switch setter gets a ChannelStatus argument in addition to the object.
        /// </summary>
        Action<IChannelParameter, ChannelStatus> SetChannelSwitch { get; set; }

        Action<IChannelParameter> SetAutoCalibChannelParameter { get; set; }

        /// <summary>
        /// The read action returns nothing, so anything it loads has to land on the passed object.
        /// The two write functions take the same arguments and return a string.
        /// </summary>
        Action<IChannelParameter,string> ReadParameterFile { get; set; }
        Func<IChannelParameter, string, string> WriteParameterFile { get; set; }
        Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// Get-only, so the dictionary reference cannot be replaced through the interface, though
        /// its entries can still be changed.
        /// </summary>
        Dictionary<string,string> OutPutParameter { get; }

        #region [ menu value range ]

        /// <summary>
        /// UI code reads these ranges to bound menu input, but the setters above do not enforce
        /// them.
        /// </summary>
        int SettingTempMin { get; }
        int SettingTempMax { get; }

        int TempOffsetMin { get; }
        int TempOffsetMax { get; }

        int PresetTempMin { get; }
        int PresetTempMax { get; }

        int SleepActiveTimeMin { get; }
        int SleepActiveTimeMax { get; }

        int SleepTempMin { get; }
        int SleepTempMax { get; }

        #endregion

        /// <summary>
        /// Only setpoint and offset changes are flagged, and these flags have no setter, so
        /// clearing them is left to the implementation.
        /// </summary>
        bool CH1_SetTemp_Changed { get; }
        bool CH2_SetTemp_Changed { get; }
        bool CH3_SetTemp_Changed { get; }
        bool CH1_OffsetTemp_Changed { get; }
        bool CH2_OffsetTemp_Changed { get; }
        bool CH3_OffsetTemp_Changed { get; }
    }
}
