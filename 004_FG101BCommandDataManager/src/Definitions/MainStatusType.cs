/*
 * Main status codes from responses or validators; zero means OK.
 */
namespace FG101B_CommandDataManager.Definitions
{
    public enum MainStatusType
    {
        OK = 0x00,
        ComNotFound = 0xA1,  // コマンドが見つからない
        ScomInvalid = 0xA2,  // サブコマンドが無効
        DataInvalid = 0xA3,  // データが無効
        CheckSumErr = 0xA4,  // チェックサムエラー
        ComFormInvalid = 0xAF  // コマンドフォーマットが無効
    }
}
