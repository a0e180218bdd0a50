/*
 * Carries a main status, a sub status and a sequence request type, each exposed through a settable
 * property.
 */
using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Interface
{
    /// <summary>
    /// Implementers must allow all three values to be set, not just read.
    /// </summary>
    public interface ICommandStartStop
    {
        /// <summary>
        /// メインステータス
        /// </summary>
        MainStatusType MainStatus { get; set; }

        /// <summary>
        /// サブステータス
        /// </summary>
        SubStatusType SubStatus { get; set; }

        /// <summary>
        /// シーケンスリクエスト種別
        /// </summary>
        SequenceRequestType SequenceRequestType { get; set; }
    }
}
