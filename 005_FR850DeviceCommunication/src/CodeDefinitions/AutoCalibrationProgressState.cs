/*
 * Names the auto-calibration progress stages; declaration order gives them implicit values zero
 * through six.
 */
namespace FR850_DeviceCommunication.CodeDefinitions
{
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
