namespace FR850_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// Preset numbers begin at 1, so 0 is not a valid preset.
    /// </summary>
    public enum PresetDefinition
    {
        /// <summary>
        /// Preset1
        /// </summary>
        Preset1 = 0x01,
        /// <summary>
        /// Preset2
        /// </summary>
        Preset2 = 0x02,
        /// <summary>
        /// Preset3
        /// </summary>
        Preset3 = 0x03,
        /// <summary>
        /// Preset4
        /// </summary>
        Preset4 = 0x04,
        /// <summary>
        /// Preset5
        /// </summary>
        Preset5 = 0x05,
    }
}
