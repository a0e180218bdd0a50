using System.Collections.Generic;
using FX971_DeviceCommunication.CodeDefinitions;

namespace FX971_DeviceCommunication.Interface
{
    /// <summary>
    /// The station's channel settings, handed in by the caller. OutPutParameter maps each property
    /// name to its key (label) in the station's channel file.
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
        int OperatePreset { get; set; }
        bool IsPreset1Enabled { get; set; }
        bool IsPreset2Enabled { get; set; }
        bool IsPreset3Enabled { get; set; }
        bool IsPreset4Enabled { get; set; }
        bool IsPreset5Enabled { get; set; }
        TempUnit TempUnit { get; }
        Dictionary<string, string> OutPutParameter { get; }
        int SettingTempMin { get; }
        int SettingTempMax { get; }
        int TempOffsetMin { get; }
        int TempOffsetMax { get; }
        int PresetTempMin { get; }
        int PresetTempMax { get; }
    }
}
