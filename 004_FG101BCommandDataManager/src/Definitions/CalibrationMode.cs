/*
 * Low-nibble target values, summed with a CalibrationMethod into one payload byte.
 */
namespace FG101B_CommandDataManager.Definitions
{
    public enum CalibrationMode
    {
        Temp = 0x01,
        LeakVolt = 0x02,
        TipEarthRes = 0x03
    }
}
