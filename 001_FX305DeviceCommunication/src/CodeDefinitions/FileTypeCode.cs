/*
 * Names the two file types; FxCommunicator sends the member name as ASCII text.
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum FileTypeCode
    {
        Sys,
        Chn
    }
}
