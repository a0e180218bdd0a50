/*
 * Declares the device operations as get and put calls that each return a typed result object.
 * IFxCommunicatorAdapter extends the interface with convenience calls that return plain strings or
 * lists instead of result objects.
 */
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Results;
using System;
using System.Collections.Generic;

namespace FX973_DeviceCommunication.Interface
{
    public interface IFxCommunicator
    {
        string PortName { get; }

        StatusResult CheckStatus();

        OperationStatusResult GetOperationStatus();

        IdResult GetId();
        StatusResult PutId(string id);

        /// <summary>
        /// Channel and sensor numbers are passed as strings, not integers.
        /// </summary>
        ChannelOperationStatusResult GetChannelOperationStatus(string channelNum);
        GripIdResult GetGripId(string channelNum);

        /// <summary>
        /// One overload names the sensor and read mode; the other takes only the first-response
        /// flag.
        /// </summary>
        SensorTemperatureResult GetSensorTemperature(string sensorNum, SensorTemperatureGetMode mode, bool isFirstResponse);

        SensorTemperatureResult GetSensorTemperature(bool isFirstResponse);

        OperationPresetResult GetOperationPreset(string channelNum);
        StatusResult PutOperationPreset(string channelNum, string presetNum);
        
        FileResult GetFile(FileTypeCode fileType);
        /// <summary>
        /// The file size is passed separately from the data string.
        /// </summary>
        StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize);
        
        MeasurementTemperatureResult GetMeasurementTemperature();
        
        LeakVoltResult GetLeakVolt();

        TipEarthResistanceResult GetTipEarthResistance();
        
        ModifyResult GetModify();
        
        ErrorStatusResult GetErrorStatus();

        string GetConnectedPortName();
    }

    public interface IFxCommunicatorAdapter : IFxCommunicator
    {
        List<Tuple<string, string>> GetAllSensorTemperature();
        string GetFileAllText(FileTypeCode code);
        /// <summary>
        /// Returns void, so unlike PutFile no StatusResult reaches the caller.
        /// </summary>
        void PutFileAllText(string fileData, FileTypeCode code);
    }
}
