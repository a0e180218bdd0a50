/*
 * High-nibble method values, added to a CalibrationMode for the ChangeMode payload.
 */
namespace FG101B_CommandDataManager.Definitions
{
    public enum CalibrationMethod
    {
        MaxHold = 0x10,
        Auto = 0x20
    }
}
