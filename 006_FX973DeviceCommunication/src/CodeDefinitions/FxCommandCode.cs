/*
 * Command bytes for the serial protocol; each reply byte in FxCommandResponseCode is one greater
 * than its request byte.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// FX973シリアルコマンド
    /// </summary>
    public enum FxCommandCode
    {
        NOP = 0x10,
        GET = 0x54,
        PUT = 0x98
    }
}
