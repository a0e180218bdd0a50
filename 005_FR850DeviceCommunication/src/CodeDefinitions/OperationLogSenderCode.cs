/*
 * Operation-log sender kinds None, PC and Station, with implicit values zero to two.
 */
namespace FR850_DeviceCommunication.CodeDefinitions
{
    public enum OperationLogSenderCode
    {
        None,
        PC,
        Station
    }
}
