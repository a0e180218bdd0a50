/*
 * Gives a typed request for each device query or update. Each call returns its own result type,
 * and every Put call returns a StatusResult. No connection or port argument appears in any call,
 * so the target device is held by the implementation. The port name is exposed both as a property
 * and through GetPortName, alongside a separate connected-port query.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Results;

namespace FR850_DeviceCommunication.Interface
{
    public interface IFxCommunicator
    {
        string PortName { get; }

        #region gets and puts methods

        StatusResult CheckStatus();
        OperationStatusResult GetOperationStatus();
        IdResult GetId();
        StatusResult PutId(string id);
        ChannelOperationStatusResult GetChannelOperationStatus();
        GripIdResult GetGripId();
        SettingTempResult GetSettingTemp();
        OffsetTempResult GetOffsetTemp();
        FlowSettingResult GetFlowSetting();
        TimerSettingResult GetTimerSetting();
        /// <summary>
        /// The mode argument selects how sensor temperatures are fetched.
        /// </summary>
        SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode);
        TimerCountResult GetTimerCount();
        OperationPresetResult GetOperationPreset();
        StatusResult PutOperationPreset(string presetNum);
        FileResult GetFile(FileTypeCode fileType);
        /// <summary>
        /// The file size is passed separately from the text, so the signature does not tie it to
        /// the length of fileData.
        /// </summary>
        StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize);
        MeasurementTemperatureResult GetMeasurementTemperature();
        LeakVoltResult GetLeakVolt();
        TipEarthResistanceResult GetTipEarthResistance();

        StatusResult PutChangeMode(ChangeModeCode changeMode);
        ModifyResult GetModify();
        ErrorStatusResult GetErrorStatus();

        string GetPortName();
        string GetConnectedPortName();

        #endregion
    }
}
