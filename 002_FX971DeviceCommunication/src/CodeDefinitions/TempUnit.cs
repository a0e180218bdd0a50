/*
 * Temperature unit letters; each name is the unit character in station temperature text.
 */
namespace FX971_DeviceCommunication.CodeDefinitions
{
    public enum TempUnit
    {
        C,
        F
    }
}
