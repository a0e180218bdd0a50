/*
 * Reply command bytes, each one greater than the matching request in FxCommandCode; for example,
 * GET 0x54 is answered by 0x55.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// FX973シリアルコマンドレスポンス用
    /// </summary>
    public enum FxCommandResponseCode
    {
        NOP_RET = 0x11,
        GET_RET = 0x55,
        PUT_RET = 0x99
    }
}
