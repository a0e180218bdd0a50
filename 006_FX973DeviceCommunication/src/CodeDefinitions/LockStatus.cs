/*
 * Three lock levels, valued 0 to 2 in the order they are declared.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// ロック状態
    /// </summary>
    public enum LockStatus
    {
        Unlock,
        Partial,
        Lock
    }
}
