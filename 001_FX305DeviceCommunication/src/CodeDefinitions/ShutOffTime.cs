namespace FX305_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Shut-off timer choices in minutes, 60 to 720 in steps of 60.
    /// </summary>
    public enum ShutOffTime
    {
        min60,
        min120,
        min180,
        min240,
        min300,
        min360,
        min420,
        min480,
        min540,
        min600,
        min660,
        min720
    }
}
