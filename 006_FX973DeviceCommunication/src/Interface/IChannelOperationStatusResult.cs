/*
 * Contract for a result that holds the operation state and sensor temperature of two channels,
 * plus the last error state.
 */
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Interface
{
    public interface IChannelOperationStatusResult
    {
        ChannelOperationStatusCode Channel1OperationStatus { get; set; }
        ChannelOperationStatusCode Channel2OperationStatus { get; set; }
        ErrorStatus LastErrorStatus { get; set; }

        int Channel1SensorTemperature { get; set; }
        int Channel2SensorTemperature { get; set; }
    }
}
