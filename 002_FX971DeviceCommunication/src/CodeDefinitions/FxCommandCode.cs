/*
 * Command byte values. Each paired response code in FxCommandResponseCode is one higher, for
 * example GET 0x54 is answered by GET_RET 0x55.
 */
namespace FX971_DeviceCommunication.CodeDefinitions
{
    public enum FxCommandCode
    {
        GET = 0x54,
        PUT = 0x98,
    }
}
