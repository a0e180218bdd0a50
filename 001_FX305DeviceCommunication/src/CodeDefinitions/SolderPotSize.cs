namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Solder pot sizes (50, 75 and 100).
    /// </summary>
    public enum SolderPotSize
    {
        PLT,
        size75,
        size100
    }
}
