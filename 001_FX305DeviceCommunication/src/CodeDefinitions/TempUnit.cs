namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Temperature units; the member names are the text of the station file's unit setting, and the
    /// first letter ends each temperature value (0350C, 0662F).
    /// </summary>
    public enum TempUnit
    {
        Celsius,
        Fahrenheit
    }
}
