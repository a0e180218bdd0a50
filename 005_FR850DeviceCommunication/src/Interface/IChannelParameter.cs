/*
 * Describes one channel's settings: the current temperature, offset, flow, timer and timer mode,
 * then five preset slots holding the same four values, the selected preset, up to five linked
 * presets and a temperature unit. Actions are not methods here but settable delegates that receive
 * the parameter object itself. Read-only getters at the end expose minimum and maximum values.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FR850_DeviceCommunication.Interface
{
    public interface IChannelParameter
    {
        int SettingTemp { get; set; }
        int TempOffset { get; set; }
        int Flow { get; set; }
        int Timer { get; set; }
        TimerMode TimerMode { get; set; }

        int Preset1Temp { get; set; }
        int Preset1Flow { get; set; }
        int Preset1Timer { get; set; }
        TimerMode Preset1TimerMode { get; set; }

        int Preset2Temp { get; set; }
        int Preset2Flow { get; set; }
        int Preset2Timer { get; set; }
        TimerMode Preset2TimerMode { get; set; }

        int Preset3Temp { get; set; }
        int Preset3Flow { get; set; }
        int Preset3Timer { get; set; }
        TimerMode Preset3TimerMode { get; set; }

        int Preset4Temp { get; set; }
        int Preset4Flow { get; set; }
        int Preset4Timer { get; set; }
        TimerMode Preset4TimerMode { get; set; }

        int Preset5Temp { get; set; }
        int Preset5Flow { get; set; }
        int Preset5Timer { get; set; }
        TimerMode Preset5TimerMode { get; set; }

        int OperatePreset { get; set; }

        int NumberOfLinkPreset { get; set; }
        /// <summary>
        /// NumberOfLinkPreset is set separately from the five fixed slots, and nothing in this
        /// contract ties the count to how many slots are filled.
        /// </summary>
        PresetDefinition LinkPreset1 { get; set; }
        PresetDefinition LinkPreset2 { get; set; }
        PresetDefinition LinkPreset3 { get; set; }
        PresetDefinition LinkPreset4 { get; set; }
        PresetDefinition LinkPreset5 { get; set; }

        TempUnit TempUnit { get; set; }

        /// <summary>
        /// These delegates are null until assigned, and invoking an unassigned one throws a
        /// NullReferenceException. Whoever builds the object must wire them before use.
        /// </summary>
        Action<string> SetPreset { get; set; }
        Action<IChannelParameter> SetChannelParameter { get; set; }
        Action<IChannelParameter> SetAutoCalibChannelParameter { get; set; }

        Action<IChannelParameter, string> ReadParameterFile { get; set; }
        /// <summary>
        /// Unlike ReadParameterFile, the two write delegates return a string built from the object
        /// and the string argument.
        /// </summary>
        Func<IChannelParameter, string, string>WriteParameterFile { get; set; }
        Func<IChannelParameter, string, string>WriteParameterSaveFile { get; set; }

        /// <summary>
        /// Only a getter is exposed, so callers can change the dictionary's entries but not swap
        /// the dictionary itself.
        /// </summary>
        Dictionary<string, string> OutPutParameter { get; }

        int SettingTempMin { get; }
        int SettingTempMax { get; }
        int TempOffsetMin { get; }
        int TempOffsetMax { get; }

        int FlowMin { get; }
        int FlowMax { get; }
        int TimerMin { get; }
        int TimerMax { get; }

        int PresetTempMin { get; }
        int PresetTempMax { get; }
    }
}
