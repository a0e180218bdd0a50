using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Interface
{
    /// <summary>
    /// Leak voltage is held as a string, so its format and units come from the implementation.
    /// </summary>
    public interface ICommandLeakVolt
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
        /// リーク電圧
        /// </summary>
        string LeakVolt { get; set; }
    }
}
