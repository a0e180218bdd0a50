/*
 * Lists the progress states of an auto-calibration run; IAutoCalibration exposes one of them as
 * its DisplayState.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// オートキャリブレーション進捗状態
    /// </summary>
    public enum AutoCalibrationProgressState
    {
        Startup,
        TempReceiving,
        ChangeOffset,
        FirstJudgmentDisplay,
        LeakVoltReceiving,
        TipEarthResReceiving,
        LastJudgmentDisplay
    }
}
