/*
 * Sub status byte that Response reads from offset 6; OperationStatusResult checks it against
 * MODIFY_OCCURED, 0xFF.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// サブステータスコード
    /// </summary>
    public enum SubStatusCode
    {
        OK            = 0x00,
        BUSY          = 0x08,
        ERR_OCCUR     = 0x80,
        COM_NOT_EXEC  = 0x88,
        MODIFY_OCCURED = 0xFF
    }
}
