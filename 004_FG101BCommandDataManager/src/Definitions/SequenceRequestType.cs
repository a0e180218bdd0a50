/*
 * One-byte StartStop payload values.
 */
namespace FG101B_CommandDataManager.Definitions
{
    public enum SequenceRequestType
    {
        Start = 0xFF,
        Stop = 0x00
    }
}
