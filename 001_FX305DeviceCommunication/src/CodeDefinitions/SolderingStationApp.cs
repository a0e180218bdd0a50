/*
 * Station model names with implicit values counting from 0 in declared order.
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum SolderingStationApp
    {
        FX805,
        FX305,
        FX971,
        FX972,
        FX973,
        FR850,
        ApplicationEnd_DALTELIO_FX305
    }

}
