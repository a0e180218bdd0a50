using FX305_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// Channel settings: set temperature, offset and five presets, with the ranges that bound them.
    /// </summary>
    public interface IChannelParameter
    {
        int SettingTemp { get; set; }
        int TempOffset { get; set; }
        int Preset1 { get; set; }
        int Preset2 { get; set; }
        int Preset3 { get; set; }
        int Preset4 { get; set; }
        int Preset5 { get; set; }
        /// <summary>
        /// The preset the channel runs, 0 to 5.
        /// </summary>
        int OperatePreset { get; set; }
        bool IsPreset1Enabled { get; set; }
        bool IsPreset2Enabled { get; set; }
        bool IsPreset3Enabled { get; set; }
        bool IsPreset4Enabled { get; set; }
        bool IsPreset5Enabled { get; set; }
        TempUnit TempUnit { get; set; }

        /// <summary>
        /// Behaviour is supplied as delegates, each null until assigned.
        /// </summary>
        Action<IChannelParameter> SetChannelParameter { get; set; }
        /// <summary>
        /// The string argument is the parameter file text to read into the object.
        /// </summary>
        Action<IChannelParameter, string> ReadParameterFile { get; set; }
        /// <summary>
        /// Returns the given file text with this object's values written in.
        /// </summary>
        Func<IChannelParameter, string, string> WriteParameterFile { get; set; }
        Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

        /// <summary>
        /// Property name to label in the settings file.
        /// </summary>
        Dictionary<string, string> OutPutParameter { get; }

        int SettingTempMin { get; }
        int SettingTempMax { get; }
        int TempOffsetMin { get; }
        int TempOffsetMax { get; }
        int PresetTempMin { get; }
        int PresetTempMax { get; }
    }
}
