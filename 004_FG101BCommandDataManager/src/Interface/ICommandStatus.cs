/*
 * Holds only the main and sub status pair, which every other command interface shown here also
 * declares.
 */
using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Interface
{
    public interface ICommandStatus
    {
        /// <summary>
        /// メインステータス
        /// </summary>
        MainStatusType MainStatus { get; set; }

        /// <summary>
        /// サブステータス
        /// </summary>
        SubStatusType SubStatus { get; set; }
    }
}
