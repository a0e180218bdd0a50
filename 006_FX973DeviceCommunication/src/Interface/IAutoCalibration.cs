/*
 * State of an auto-calibration display: the progress step, the time and result text, and the
 * measured values. MeasurementTemp and Offset are nullable, so they can be left without a value.
 */
namespace FX973_DeviceCommunication.Interface
{
    public interface IAutoCalibration
    {
        CodeDefinitions.AutoCalibrationProgressState DisplayState { get; set; }
        string DisplayTime { get; set; }
        string Result { get; set; }
        int? MeasurementTemp { get; set; }
        int? Offset { get; set; }
        string LeakVolt { get; set; }
        string TipEarthRes { get; set; }

        void CheckAutoCalState();
    }
}
