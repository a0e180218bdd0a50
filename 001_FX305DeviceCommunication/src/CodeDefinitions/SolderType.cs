namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Solder alloys; the names are the text of the station file.
    /// </summary>
    public enum SolderType
    {
        Sn_Pb,
        Sn_Ag_Cu,
        Sn_Cu,
        Sn,
        Sn_Bi
    }
}
