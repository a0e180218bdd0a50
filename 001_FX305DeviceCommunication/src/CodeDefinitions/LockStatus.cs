/*
 * Three lock states, valued 0 to 2 in declared order.
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum LockStatus
    {
        Unlock,
        Partial,
        Lock
    }
}
