using System.Collections.Generic;
using System.Linq;

namespace FX305_DeviceCommunication.Helper
{
    /// <summary>
    /// Property name to label of each setting in the station's Sys and Chn files and in the saved
    /// parameter files. The labels are the property names.
    /// </summary>
    public static class OutPutParameterGetter
    {
        public static Dictionary<string, string> SystemParameter { get; } = new[]
        {
            "SolderTypeParam", "SolderPotSizeParam", "IsLifeTimerEnabled", "LifeTimerTime",
            "IsShutOffTimerEnabled", "ShutOffTimerTime", "IsReadyAlarmEnabled", "PasswordLock",
            "OffsetLockOnPartialLock", "PresetSelectLockOnPartialLock", "TempSetLockOnPartialLock",
            "Password", "TempUnit",
        }.ToDictionary(x => x);

        public static Dictionary<string, string> ChannelParameter { get; } = new[]
        {
            "SettingTemp", "TempOffset", "Preset1", "Preset2", "Preset3", "Preset4", "Preset5",
            "OperatePreset", "IsPreset1Enabled", "IsPreset2Enabled", "IsPreset3Enabled",
            "IsPreset4Enabled", "IsPreset5Enabled",
        }.ToDictionary(x => x);
    }
}
