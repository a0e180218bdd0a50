/*
 * Sub status codes; validators set ErrOccur.
 */
namespace FG101B_CommandDataManager.Definitions
{
    public enum SubStatusType
    {
        OK = 0x00,
        Busy = 0x08,
        ErrOccur = 0x80,
        ComNotExec = 0x88
    }
}
