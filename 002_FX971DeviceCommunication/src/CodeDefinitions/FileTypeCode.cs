namespace FX971_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// The member names are sent as the station's file names.
    /// </summary>
    public enum FileTypeCode
    {
        Sys,
        Chn
    }
}
