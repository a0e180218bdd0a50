using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;
using FX305_SolderingStationApp.Interface;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace FX305_SolderingStationApp.Models
{
    /// <summary>
    /// Switches the display unit and rescales the calibration limits by the Celsius/Fahrenheit
    /// ratio only, with no 32-degree offset.
    /// </summary>
    public class ModelMenuSettingTempmode : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private IApplicationSetting _applicationSetting;
        private DelegateCommand commandChangeTempModetoC;
        private DelegateCommand commandChangeTempModetoF;

        /// <summary>
        /// Must be set through ChangeTempModeAction before either command runs, because it is
        /// invoked without a null check.
        /// </summary>
        private Action<TempUnit> ChangeTempMode;

        public Action<TempUnit> ChangeTempModeAction
        {
            set
            {
                ChangeTempMode = value;
            }
        }

        public ModelMenuSettingTempmode(IApplicationSetting setting)
        {
            _applicationSetting = setting;
        }

        //Command Binding To Button
        /// <summary>
        /// Deligate Command Getter for updating Graph Unit to Centigrade
        /// </summary>
        public ICommand ChangeTempModetoCCommand
        {
            get
            {
                // Created once and cached so every binding gets the same command instance.
                if (commandChangeTempModetoC == null)
                {
                    commandChangeTempModetoC = new DelegateCommand()
                    {
                        ExecuteHandler = OnClickTempModeC,
                        CanExecuteHandler = _ => _applicationSetting.TempUnit != TempUnit.Celsius
                    };
                }

                return commandChangeTempModetoC;
            }
        }

        /// <summary>
        /// Deligate Command Getter for updating Graph Unit to Farenheit
        /// </summary>
        public ICommand ChangeTempModetoFCommand
        {
            get
            {
                if (commandChangeTempModetoF == null)
                {
                    commandChangeTempModetoF = new DelegateCommand()
                    {
                        ExecuteHandler = OnClickTempModeF,
                        CanExecuteHandler = _ => _applicationSetting.TempUnit != TempUnit.Fahrenheit
                    };
                }

                return commandChangeTempModetoF;
            }
        }

        /// <summary>
        ///  On Clicking This Function Calls Deligate command for changing TempMode to centigrade 
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickTempModeC(object obj)
        {
            // Expects the calibration limits to be in Fahrenheit when this runs.
            ChangeTempMode(TempUnit.Celsius);
            _applicationSetting.TempUnit = TempUnit.Celsius;
            //The tempcalibration values are converted from farenheit to centigrade for displaying in UI.
            //To avoid round-off issues, following procedure is done for conversion
            int remainder = (_applicationSetting.TempCalibrationMaxLim * 10) / 9 % 2;

            // x*10/9 is twice the quotient, so its lowest bit is 1 when the fraction of x*5/9 is
            // at least one half, and adding it rounds half up. E.g. 50: 250/9 = 27 and 500/9 = 55,
            // which is odd, so the result is 28.
            _applicationSetting.TempCalibrationMaxLim = ((_applicationSetting.TempCalibrationMaxLim * 5) / 9) + remainder;
            // The minimum is negative and integer division truncates toward zero, so it is rounded
            // as a positive magnitude and negated back: -50 becomes -28.
            remainder = ((-1 * _applicationSetting.TempCalibrationMinLim) * 10) / 9 % 2;

            _applicationSetting.TempCalibrationMinLim = (((-1 * _applicationSetting.TempCalibrationMinLim * 5) / 9) + remainder) * (-1);

        }

        /// <summary>
        /// On Clicking This Function Calls Deligate command for changing TempMode to Fahrenheit 
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickTempModeF(object obj)
        {
            ChangeTempMode(TempUnit.Fahrenheit);
            _applicationSetting.TempUnit = TempUnit.Fahrenheit;

            //The tempcalibration values are converted from centigrade to farenheit for displaying in UI.
            //To avoid round-off issues, following procedure is done for conversion
            int remainder = ((_applicationSetting.TempCalibrationMaxLim * 18) / 5) % 2;
            // Same half-up rounding with the doubled quotient: 28 gives 252/5 = 50 and 504/5 =
            // 100, which is even, so 50, restoring the 50 converted above.
            _applicationSetting.TempCalibrationMaxLim = ((_applicationSetting.TempCalibrationMaxLim * 9) / 5) + remainder;

            // The minimum is negated by multiplying with -18 and -9, rounded as a positive value,
            // then negated back: -28 becomes -50.
            remainder = ((_applicationSetting.TempCalibrationMinLim * -18) / 5) % 2;
            _applicationSetting.TempCalibrationMinLim = (((_applicationSetting.TempCalibrationMinLim * -9) / 5) + remainder) * (-1);
        }
    }
}
