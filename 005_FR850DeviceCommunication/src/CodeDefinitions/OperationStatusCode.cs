/*
 * Operation states as byte values, read from the first data byte by OperationStatusResult.
 */
namespace FR850_DeviceCommunication.CodeDefinitions
{
    public enum OperationStatusCode
    {
        SHUT_OFF = 0x00,
        SLEEP = 0x01,
        RUN = 0x10,
        STOP = 0x11,
        MEAS_COMP = 0x40,
        FIRM_UPDATE = 0x88, 
    }
}
