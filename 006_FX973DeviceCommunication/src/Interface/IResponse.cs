/*
 * Exposes a device reply as read-only main and sub status codes plus raw data bytes.
 */
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Interface
{
    public interface IResponse
    {
        StatusCode MainStatus { get; }
        SubStatusCode SubStatus { get; }

        byte[] DataBytes { get; }
    }
}
