namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// The auto calibration the caller keeps; MainProc asks it to recheck its state when the
    /// station reports a changed grip or settings file.
    /// </summary>
    public interface IAutoCalibration
    {
        void CheckAutoCalState();
    }
}
