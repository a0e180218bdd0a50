/*
 * Names the auto-calibration stages; with no explicit values they count from 0 in declared order.
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum AutoCalibrationProgressState
    {
        None,
        AutoCalibrationStarted,
        AutoCalibrationResultWaiting,
        LeakVoltMeasurementStarted,
        TipEarthResMeasurementStarted,
        CalibrationResultDisplayed
    }
}
