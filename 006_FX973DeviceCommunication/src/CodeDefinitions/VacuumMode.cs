/*
 * Two vacuum modes: NORMAL is the zero default and TIMER is one.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// バキュームモード
    /// </summary>
    public enum VacuumMode
    {
        NORMAL,
        TIMER
    }
}
