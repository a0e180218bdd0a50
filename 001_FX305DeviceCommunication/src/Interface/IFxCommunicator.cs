/*
 * One typed call per station request: each Get reads a value and returns it in its own result
 * type, and each Put writes and returns a StatusResult. MainProc uses these only through the
 * adapter it wraps around the instance it is given.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Results;

namespace FX305_DeviceCommunication.Interface
{
    public interface IFxCommunicator
    {
        #region gets and puts methods

        OperationStatusResult GetOperationStatus();
        IdResult GetId();
        StatusResult PutId(string id);
        ChannelOperationStatusResult GetChannelOperationStatus();
        GripIdResult GetGripId();
        SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode);
        TimerCountResult GetTimerCount();
        FileResult GetFile(FileTypeCode fileType);
        StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize);
        MeasurementTemperatureResult GetMeasurementTemperature();
        LeakVoltResult GetLeakVolt();
        TipEarthResistanceResult GetTipEarthResistance();
        ModifyResult GetModify();
        ErrorStatusResult GetErrorStatus();

        /// <summary>
        /// Name of the port the link uses; MainProc stores it once every connection check has
        /// passed.
        /// </summary>
        string GetConnectedPortName();

        #endregion
    }
}
