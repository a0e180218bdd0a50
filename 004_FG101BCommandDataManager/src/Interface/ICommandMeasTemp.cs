using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Interface
{
    /// <summary>
    /// Measured temperature is an integer, carried alongside the main and sub status.
    /// </summary>
    public interface ICommandMeasTemp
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
        /// 測定温度
        /// </summary>
        int MeasureTemp { get; set; }
    }
}
