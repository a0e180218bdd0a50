/*
 * Member names that ModifyResult parses from three ASCII characters of a FILE change report.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// プロパティ
    /// </summary>
    public enum FileTypeCode
    {
        Sys,
        Chn,
        Frm,
    }
}
