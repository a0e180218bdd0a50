/*
 * Reply command bytes; each is its request code plus one (0x54 to 0x55, 0x98 to 0x99).
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum FxCommandResponseCode
    {
        GET_RET = 0x55,
        PUT_RET = 0x99,
    }
}
