/*
 * Station-wide operation state byte, which OperationStatusResult reads from the first data byte.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// 動作状態
    /// </summary>
    public enum OperationStatusCode
    {
        SHUT_OFF        = 0x00,
        RUN             = 0x10,
        MEAS_COMP       = 0x40,
        FIRM_UPDATE     = 0x88
    }
}
