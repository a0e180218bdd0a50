/*
 * Status pair plus calibration method and target of a mode-change command.
 */
using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Interface
{
    public interface ICommandChangeMode
    {
        MainStatusType MainStatus { get; set; }
        SubStatusType SubStatus { get; set; }

        CalibrationMethod CalibrationMethod { get; set; }
        CalibrationMode CalibrationMode { get; set; }
    }
}
