/*
 * Read-only reply view: main status, sub-status and raw data bytes.
 */
using FR850_DeviceCommunication.CodeDefinitions;

namespace FR850_DeviceCommunication.Interface
{
    public interface IResponse
    {
        StatusCode MainStatus { get; }
        SubStatusCode SubStatus { get; }
        byte[] DataBytes { get; }
    }
}
