/*
 * Timer modes OFF, Closed and Opened, with implicit values zero to two.
 */
namespace FR850_DeviceCommunication.CodeDefinitions
{
    public enum TimerMode
    {
        OFF,
        Closed,
        Opened
    }
}
