using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// State of the auto calibration display; the measured temperature and offset stay null until
    /// known.
    /// </summary>
    public interface IAutoCalibration
    {
        AutoCalibrationProgressState DisplayState { get; set; }
        string DisplayTime { get; set; }
        string Result { get; set; }
        int? MeasurementTemp { get; set; }
        int? Offset { get; set; }
        void CheckAutoCalState();
    }
}
