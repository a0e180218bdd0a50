/*
 * Station models as plain members, numbered from zero in the order declared.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    public enum SolderingStationApp
    {
        FX805,
        FX305,
        FX971,
        FX972,
        FX973,
        FR850
    }
}
