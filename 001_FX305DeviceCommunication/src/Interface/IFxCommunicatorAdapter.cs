/*
 * Adds reading and writing a whole file as text, chosen by file type code, on top of every
 * IFxCommunicator request.
 */
using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// IFxCommunicatorのアダプタ（装飾パターン）
    /// </summary>
    public interface IFxCommunicatorAdapter : IFxCommunicator
    {
        #region extend method

        string GetFileAllText(FileTypeCode code);
        void PutFileAllText(string fileData, FileTypeCode code);

        #endregion
    }
}
