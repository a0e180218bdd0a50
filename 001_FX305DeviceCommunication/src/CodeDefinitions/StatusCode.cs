/*
 * Main status byte of a reply; FxCommunicatorAdapter.CheckStatus throws MainStatusErrorException
 * for anything but OK.
 */
namespace FX305_DeviceCommunication.CodeDefinitions
{
    public enum StatusCode
    {
        OK = 0x00,
        COM_NOT_FOUND = 0xA1,
        SCOM_INVALID = 0xA2,
        DATA_INVALID = 0xA3,
        CHECK_SUM_ERR = 0xA4,
        COM_FORM_INVALID = 0xAF,
    }
}
