/*
 * Holds the live state of one station as bindable properties and turns that state into display
 * strings and enable flags for the UI. Plain setters store a value and raise PropertyChanged for
 * their own name. Setters whose value affects computed members also raise PropertyChanged with a
 * null name, which WPF bindings read as every property changed, so the gates and both message
 * getters are re-read. In both message getters the error status outranks the operation status. No
 * setter compares old and new values, so every assignment raises its notifications.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FX305_SolderingStationApp.Models
{
    public class StatusModel : INotifyPropertyChanged, IOperationStatusResult
    {
        private OperationStatusCode _operationStatus;
        private ErrorStatus _lastErrorStatus;
        private ChannelStatusCode _channelStatus;
        private string _id;
        private string _stationVersionInfo;
        private int _sensorTemperature;
        private int _displayTemperature;
        private int _settingTemperature;
        private bool _isBlinkMode;
        private bool _isNormalMode;
        private bool _isRunningChangeTemp;
        private bool _isRunningChangeOffSet;
        private bool _isRunningParameterSetting;
        private bool _isRunningAutoCal;
        /// <summary>
        /// Starts true, so IsShowGraphEnabled is false until some caller sets this to false.
        /// </summary>
        private bool _isRunningShowGraph = true;
        private int _heaterOperationTime;
        private TempUnit _tempUnit;

        public OperationStatusCode OperationStatus
        {
            get
            {
                return _operationStatus;
            }
            set
            {
                _operationStatus = value;
                // Only the null-name notification is raised here; it covers OperationStatus itself
                // as well as the gates and messages derived from it.
                OnPropertyChanged(null);
            }
        }

        public ErrorStatus LastErrorStatus
        {
            get
            {
                return _lastErrorStatus;
            }
            set
            {
                _lastErrorStatus = value;
                OnPropertyChanged("LastErrorStatus");
                // The null-name event after the named one makes bindings re-read the enable gates
                // and both message getters, which all branch on the error status first.
                OnPropertyChanged(null);
            }
        }

        public ChannelStatusCode ChannelStatus
        {
            get
            {
                return _channelStatus;
            }
            set
            {
                _channelStatus = value;
                OnPropertyChanged("ChannelStatus");
                // ChannelStatus matters only to the messages, where OperationStatus Normal
                // together with ChangeNormalMode is shown as standby; the null-name event
                // refreshes them.
                OnPropertyChanged(null);
            }
        }

        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public string StationVersionInfo
        {
            get
            {
                return _stationVersionInfo;
            }
            set
            {
                _stationVersionInfo = value;
                OnPropertyChanged("StationVersionInfo");
            }
        }

        public int SensorTemperature
        {
            get
            {
                return _sensorTemperature;
            }
            set
            {
                _sensorTemperature = value;
                OnPropertyChanged("SensorTemperature");
            }
        }

        public int DisplayTemperature
        {
            get
            {
                return _displayTemperature;
            }
            set
            {
                _displayTemperature = value;
                OnPropertyChanged("DisplayTemperature");
            }
        }

        public int SettingTemperature
        {
            get
            {
                return _settingTemperature;
            }
            set
            {
                _settingTemperature = value;
                OnPropertyChanged("SettingTemperature");
            }
        }

        public int HeaterOperationTime
        {
            get
            {
                return _heaterOperationTime;
            }
            set
            {
                _heaterOperationTime = value;
                OnPropertyChanged("HeaterOperationTime");
            }
        }

        public TempUnit TempUnit
        {
            get
            {
                return _tempUnit;
            }
            set
            {
                _tempUnit = value;
                OnPropertyChanged("TempUnit");
            }
        }

        public bool IsNormalMode
        {
            get
            {
                return _isNormalMode;
            }
            set
            {
                _isNormalMode = value;
                // IsNormalMode feeds CanSelectSettingChangeFunction, so the null-name event
                // refreshes the three setting gates and IsAutoCalEnabled.
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Within this class it is written only by the StatusMessage getter.
        /// </summary>
        public bool IsBlinkMode
        {
            get
            {
                return _isBlinkMode;
            }
            set
            {
                _isBlinkMode = value;
                OnPropertyChanged("IsBlinkMode");
            }
        }

        public bool IsChangeTempEnabled
        {
            get
            {
                // && binds tighter than ?:, so the whole conjunction is evaluated first. The gate
                // is open only when settings can be selected, the station is neither LifeTimeOver
                // nor ShutOff, and LastErrorStatus is NoError.
                return CanSelectSettingChangeFunction && OperationStatus != OperationStatusCode.LifeTimeOver && OperationStatus != OperationStatusCode.ShutOff
                    && LastErrorStatus == ErrorStatus.NoError ? true : false;
            }
        }

        public bool IsChangeOffSetEnabled
        {
            get
            {
                // Same condition as IsChangeTempEnabled, so starting any one setting operation
                // disables all three setting gates.
                return CanSelectSettingChangeFunction && OperationStatus != OperationStatusCode.LifeTimeOver && OperationStatus != OperationStatusCode.ShutOff
                            && LastErrorStatus == ErrorStatus.NoError ? true : false;
            }
        }

        public bool IsShowGraphEnabled
        {
            get
            {
                // Unlike the setting gates, this ignores IsNormalMode and the other running flags;
                // only a graph already showing, LifeTimeOver, ShutOff or any error blocks it.
                // Example: Stop, NoError and IsRunningShowGraph false give true.
                return !IsRunningShowGraph && OperationStatus != OperationStatusCode.LifeTimeOver && OperationStatus != OperationStatusCode.ShutOff
                            && LastErrorStatus == ErrorStatus.NoError ? true : false;
            }
        }

        public bool IsParameterSettingEnabled
        {
            get
            {
                // Identical condition to the other two setting gates; IsAutoCalEnabled returns
                // this result unchanged.
                return CanSelectSettingChangeFunction && OperationStatus != OperationStatusCode.LifeTimeOver && OperationStatus != OperationStatusCode.ShutOff
                            && LastErrorStatus == ErrorStatus.NoError ? true : false;
            }
        }

       public bool IsAutoCalEnabled
        {
            get
            {
                // Auto calibration sends an offset, so it takes the gate of the other setting
                // functions.
                return IsParameterSettingEnabled;
            }
        }

        /// <summary>
        /// Each running flag also raises a null-name event, because CanSelectSettingChangeFunction
        /// and every gate built on it depend on these flags.
        /// </summary>
        public bool IsRunningChangeTemp
        {
            get
            {
                return _isRunningChangeTemp;
            }
            set
            {
                _isRunningChangeTemp = value;
                OnPropertyChanged("IsRunningChangeTemp");
                OnPropertyChanged(null);
            }
        }

        public bool IsRunningChangeOffSet
        {
            get
            {
                return _isRunningChangeOffSet;
            }
            set
            {
                _isRunningChangeOffSet = value;
                OnPropertyChanged("IsRunningChangeOffSet");
                OnPropertyChanged(null);
            }
        }

        public bool IsRunningShowGraph
        {
            get
            {
                return _isRunningShowGraph;
            }
            set
            {
                _isRunningShowGraph = value;
                OnPropertyChanged("IsRunningShowGraph");
                // This flag feeds only IsShowGraphEnabled, but the setter still triggers the
                // refresh of all properties.
                OnPropertyChanged(null);
            }
        }

        public bool IsRunningParameterSetting
        {
            get
            {
                return _isRunningParameterSetting;
            }
            set
            {
                _isRunningParameterSetting = value;
                OnPropertyChanged("IsRunningParameterSetting");
                OnPropertyChanged(null);
            }
        }

        public bool IsRunningAutoCal
        {
            get
            {
                return _isRunningAutoCal;
            }
            set
            {
                _isRunningAutoCal = value;
                OnPropertyChanged("IsRunningAutoCal");
                OnPropertyChanged(null);
            }
        }

        public bool CanSelectSettingChangeFunction
        {
            get
            {
                // True only in normal mode with none of the four setting operations running;
                // IsRunningShowGraph is not part of this check, so a visible graph does not block
                // settings.
                return IsNormalMode && !IsRunningChangeTemp && !IsRunningChangeOffSet &&
                    !IsRunningParameterSetting && !IsRunningAutoCal;
            }
        }

        public string OperationStatusMessage
        {
            get
            {
                // Errors are checked first, so any listed error replaces the operation text;
                // NoError and any unlisted error value fall through to the operation status
                // switch.
                switch (LastErrorStatus)
                {
                    case ErrorStatus.SensorError:
                        return "SENSOR ERROR";

                    case ErrorStatus.HeaterError:
                        return "HEATER ERROR";

                    case ErrorStatus.GripError:
                        return "GRIP ERROR";

                    case ErrorStatus.HeaterSwitchError:
                        return "    HEATERSHORT ERROR";

                    case ErrorStatus.ZeroCrossError:
                        return "ZEROCROSS ERROR";

                    case ErrorStatus.NoConnection:
                        return "NO CONNECTION";

                    case ErrorStatus.LeakageCurrentError:
                        return "LEAK ERROR";

                    default:
                        switch (OperationStatus)
                        {
                            case OperationStatusCode.LifeTimeOver:
                                return "LIFE TIME OVER";

                            // The guarded case must stay above the plain Normal case because cases
                            // are tested in order: Normal with ChangeNormalMode reads STANDBY, and
                            // any other Normal reads RUNNING.
                            case OperationStatusCode.Normal when (ChannelStatus == ChannelStatusCode.ChangeNormalMode):
                                return "STANDBY";

                            case OperationStatusCode.Normal:
                                return "RUNNING";

                            // Alarm shares the RUNNING text with Normal.
                            case OperationStatusCode.Alarm:
                                return "RUNNING";

                            case OperationStatusCode.StandBy:
                                return "STANDBY";

                            case OperationStatusCode.Stop:
                                return "STOP";

                            case OperationStatusCode.ShutOff:
                                return "SHUT OFF";
                        }
                        break;
                }

                // Reached only when no error case and no operation case matched, so the label is
                // blank for any other OperationStatus value.
                return string.Empty;
            }
        }

        
        public string StatusMessage
        {
            get
            {
                string status;
                // Cleared on every read before the switch, so blinking stays on only while the
                // standby branch below keeps setting it; reading this getter therefore raises
                // IsBlinkMode notifications as a side effect.
                IsBlinkMode = false;

                // Each listed error maps to a three-character code; ZeroCrossError and
                // NoConnection share ---, as do StandBy and ShutOff below.
                switch (LastErrorStatus)
                {
                    case ErrorStatus.SensorError:
                        return "S-E";

                    case ErrorStatus.HeaterError:
                        return "H-E";

                    case ErrorStatus.GripError:
                        return "C-E";

                    case ErrorStatus.HeaterSwitchError:
                        return "HSE";

                    case ErrorStatus.ZeroCrossError:
                        return "---";

                    case ErrorStatus.NoConnection:
                        return "---";

                    case ErrorStatus.LeakageCurrentError:
                        return "L-E";

                    default:
                        switch (OperationStatus)
                        {
                            case OperationStatusCode.LifeTimeOver:
                                return "T-O";

                            case OperationStatusCode.Normal when (ChannelStatus == ChannelStatusCode.ChangeNormalMode):

                                // Standby in normal mode: if the display value equals the setting
                                // or is 0, the setting is shown and blinks; otherwise the display
                                // value is shown without blinking. Example: setting 350 and
                                // display 280 give 280 steady; display 350 gives 350 blinking.
                                if (SettingTemperature == DisplayTemperature || DisplayTemperature == 0)
                                {
                                    // PadLeft(3, '0') fills to three characters but never
                                    // truncates: 80 becomes 080, while 1000 stays 1000.
                                    status = SettingTemperature.ToString().PadLeft(3, '0');
                                    IsBlinkMode = true;
                                }
                                else
                                {
                                    status = DisplayTemperature.ToString().PadLeft(3, '0');
                                }
                                break;

                            case OperationStatusCode.Normal:

                                // In running Normal the readout always shows SettingTemperature,
                                // not DisplayTemperature.
                                status = SettingTemperature.ToString().PadLeft(3, '0');

                                break;

                            case OperationStatusCode.Stop:
                                status = DisplayTemperature.ToString().PadLeft(3, '0');
                                // A stopped reading below the threshold shows ---; the threshold
                                // is 120 in Fahrenheit and 50 otherwise. Example: Fahrenheit
                                // display 100 gives ---, Celsius display 100 gives 100.
                                if (TempUnit == TempUnit.Fahrenheit)
                                {
                                    if (DisplayTemperature < 120)
                                    {
                                        return "---";
                                    }
                                }
                                else
                                {
                                    if (DisplayTemperature < 50)
                                    {
                                        return "---";
                                    }
                                }

                                break;

                            case OperationStatusCode.StandBy:
                                return "---";

                            case OperationStatusCode.ShutOff:
                                return "---";

                            default:
                                // Any other operation status, Alarm included, shows three spaces
                                // rather than an empty string.
                                return "   ";
                        }
                        break;
                }

                // status is assigned on every path that reaches here: the standby, Normal and Stop
                // branches.
                return status;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Callback slots with no caller inside this class; other code assigns and invokes them.
        /// </summary>
        public Action<string> SetStationVersionInfo { get; set; }
        public Action<string> SetIndividualId { get; set; }

    }
}
