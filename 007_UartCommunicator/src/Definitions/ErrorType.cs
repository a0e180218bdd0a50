/*
 * Kinds of failure reported through the communicator's error events.
 */
namespace UartCommunicator.Definitions
{
    public enum ErrorType
    {
        SendTimeout,
        ReceiveTimeout,
        ConnectFailed,
        OtherError
    }
}
