/*
 * A device response exposed read-only as main status, sub-status and payload bytes.
 */
using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_DeviceCommunication.Interface
{
    public interface IResponse
    {
        StatusCode MainStatus { get; }
        SubStatusCode SubStatus { get; }
        byte[] DataBytes { get; }
    }
}
