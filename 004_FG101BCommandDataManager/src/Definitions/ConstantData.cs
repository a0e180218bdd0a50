/*
 * Fixed frame markers and byte offsets. Each index is the previous one plus its size: main command
 * 1, sub command 2, length byte 4, payload 5. In responses the main status sits at 5 and the sub
 * status at 6, at the start of the payload.
 */
namespace FG101B_CommandDataManager.Definitions
{
    /// <summary>
    /// ResponseDataBit is added to the main command when sending and masked off when validating; it
    /// is a value, not a bit position.
    /// </summary>
    internal class ConstantData
    {
        #region 固定情報
        // 開始ビット
        internal static readonly byte StartBit = 0x02;
        // 終了ビット
        internal static readonly byte EndBit = 0x03;
        // 応答データ識別ビット
        internal static readonly byte ResponseDataBit = 0x01;
        #endregion

        #region 内部計算情報(CR、サム情報含む)
        // メインコマンドインデックス(開始ビットから数えて)
        internal static readonly int MainCommandIndex = 1;
        // メインコマンドサイズ
        internal static readonly int MainCommandSize = 1;
        // サブコマンドインデックス(開始ビットから数えて)
        internal static readonly int SubCommandIndex = MainCommandIndex + MainCommandSize;
        // サブコマンドサイズ
        internal static readonly int SubCommandSize = 2;
        // ペイロードサイズインデックス(開始ビットから数えて)
        internal static readonly int PayloadSizeIndex = SubCommandIndex + SubCommandSize;
        // ペイロードサイズサイズ
        internal static readonly int PayloadSizeSize = 1;
        // ペイロードインデックス(開始ビットから数えて)
        internal static readonly int PayloadIndex = PayloadSizeIndex + PayloadSizeSize;
        // ステータスメイン情報ビットインデックス(開始ビットから数えて)
        internal static readonly int MainStatusIndex = PayloadIndex;
        // ステータスメイン情報ビットサイズ(開始ビットから数えて)
        internal static readonly int MainStatusSize = 1;
        // ステータスサブ情報ビットインデックス(開始ビットから数えて)
        internal static readonly int SubStatusIndex = MainStatusIndex + MainStatusSize;
        // ステータスサブ情報ビットサイズ(開始ビットから数えて)
        internal static readonly int SubStatusSize = 1;
        #endregion
    }
}
