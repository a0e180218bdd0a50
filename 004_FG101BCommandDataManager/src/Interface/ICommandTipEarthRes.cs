using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Interface
{
    /// <summary>
    /// Tip-to-earth resistance is kept as a string, unlike the integer temperature value.
    /// </summary>
    public interface ICommandTipEarthRes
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
        /// チップアース値
        /// </summary>
        string TipEarthRes { get; set; }
    }
}
