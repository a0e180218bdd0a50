/*
 * Kinds of operation log entries, grouped into connection events, station state, work state,
 * setting changes and other actions.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// No member after Connected sets an explicit value, so each one is the previous value plus
    /// one: Disconnected is 1 and StationId is 2. Adding or reordering members shifts every later
    /// number, which matters wherever these numbers are stored or compared.
    /// </summary>
    public enum OperationLogTypeCode
    {
        // TCPでの通信状態通知
        Connected = 0,
        Disconnected,
        // ステーションのエラー状態
        StationId,
        // ステーションの作業状態
        OperationStart,
        OperationSleep,
        OperationOFF,
        // 各種設定変更
        ChangeSettingIsSleepEnabled,
        ChangeSettingIsAutoShutOffEnabled,
        ChangeSettingAutoShutOffActiveTime,
        ChangeSettingIsErrorAlarmEnabled,
        ChangeSettingIsReadyAlarmEnabled,
        ChangeSettingLowTempAlarm,
        ChangeSettingPasswordLock,
        ChangeSettingOffsetLockOnPartialLock,
        ChangeSettingPresetSelectLockOnPartialLock,
        ChangeSettingTempSetLockOnPartialLock,
        ChangeSettingPassword,
        ChangeSettingTempUnit,
        ChangeSettingActiveChannel,
        ChangeSettingAutoChannelChange,
        ChangeSettingVacuumMode,
        ChangeSettingVacuumTime,
        ChangeSettingSettingTemp,
        ChangeSettingTempOffset,
        ChangeSettingPreset1,
        ChangeSettingPreset2,
        ChangeSettingPreset3,
        ChangeSettingPreset4,
        ChangeSettingPreset5,
        ChangeSettingIsPreset1Enabled,
        ChangeSettingIsPreset2Enabled,
        ChangeSettingIsPreset3Enabled,
        ChangeSettingIsPreset4Enabled,
        ChangeSettingIsPreset5Enabled,
        ChangeSettingOperatePreset,
        ChangeSettingSleepActiveTime,
        ChangeSettingSleepTemp,
        ChangeSettingSw,
        // その他の動作
        AutoCalMeasureTemp,
        AutoCalTempOffset,
        Error,
    }
}
