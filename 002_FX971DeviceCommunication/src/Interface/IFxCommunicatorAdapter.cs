using FX971_DeviceCommunication.CodeDefinitions;

namespace FX971_DeviceCommunication.Interface
{
    /// <summary>
    /// Whole settings files of the station, read and written block by block.
    /// </summary>
    public interface IFxCommunicatorAdapter
    {
        /// <summary>
        /// Reads a whole file of the given type and returns its text.
        /// </summary>
        string GetFileAllText(FileTypeCode code);
        /// <summary>
        /// Writes the whole text as a file of the given type.
        /// </summary>
        void PutFileAllText(string fileData, FileTypeCode code);
    }
}
