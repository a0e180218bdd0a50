/*
 * Bindable operation status holder implementing IOperationStatusResult. Each setter stores its
 * value and raises PropertyChanged with its own name, without comparing against the old value.
 * IsTempModeC also raises a null property name, which INotifyPropertyChanged listeners treat as
 * every property changing, so displayed values are re-read when the unit flag flips. The three
 * Action properties are assigned from outside, letting users of the interface request id, version
 * and mode changes without knowing who handles them.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Interface;

namespace FR850_DeviceCommunication.NotifyPropertyChanged {
    public class OperationStatusNotifyPropertyChanged : INotifyPropertyChanged, IOperationStatusResult
    {
        private OperationStatusCode _operationStatus;
        public OperationStatusCode OperationStatus { 
            get => _operationStatus; 
            set
            {
                _operationStatus = value;
                OnPropertyChanged(nameof(OperationStatus));
            }
        }

        private bool _isTempModeC;
        public bool IsTempModeC
        {
            get => _isTempModeC;
            set
            {
                _isTempModeC = value;
                OnPropertyChanged(nameof(IsTempModeC));
                // A null name means all properties changed, so listeners refresh every value, not
                // just IsTempModeC; it is raised after the named notification.
                OnPropertyChanged(null);
            }
        }

        private ErrorStatus _errorStatus;
        public ErrorStatus LastErrorStatus
        {
            get => _errorStatus;
            set
            {
                _errorStatus = value;
                OnPropertyChanged(nameof(LastErrorStatus));
            }
        }

        private ChannelOperationStatusCode _channelOperationStatus;
        public ChannelOperationStatusCode ChannelOperationStatus
        {
            get => _channelOperationStatus;
            set
            {
                _channelOperationStatus = value;
                OnPropertyChanged(nameof(ChannelOperationStatus));
            }
        }

        private string _id;
        public string Id
        {
            get => _id;
            set
            {
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        private bool _isIndividualIdChanged;
        public bool IsIndividualIdChanged
        {
            get => _isIndividualIdChanged;
            set
            {
                _isIndividualIdChanged = value;
                OnPropertyChanged(nameof(IsIndividualIdChanged));
            }
        }

        private string _stationVersionInfo;
        public string StationVersionInfo
        {
            get => _stationVersionInfo;
            set
            {
                _stationVersionInfo = value;
                OnPropertyChanged(nameof(StationVersionInfo));
            }
        }

        private int _sensorTemperature;
        public int SensorTemperature
        {
            get => _sensorTemperature;
            set
            {
                _sensorTemperature = value;
                OnPropertyChanged(nameof(SensorTemperature));
            }
        }
        
        private int _timerCount;
        public int TimerCount
        {
            get => _timerCount;
            set
            {
                _timerCount = value;
                OnPropertyChanged(nameof(TimerCount));
            }
        }

        private int _settingTemp;
        public int SettingTemp
        {
            get => _settingTemp;
            set
            {
                _settingTemp = value;
                OnPropertyChanged(nameof(SettingTemp));
            }
        }

        /// <summary>
        /// These callbacks stay null until assigned; invoking one that was never set throws
        /// NullReferenceException.
        /// </summary>
        public System.Action<string> SetIndividualId { get; set; }
        public System.Action<string> SetStationVersionInfo { get; set; }
        public System.Action<ChangeModeCode> ChangeMode { get; set; }

#nullable enable
        /// <summary>
        /// Nullable annotations apply from here, so the event is declared nullable: it is null
        /// until a handler attaches.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Each setter passes its name via nameof, and IsTempModeC passes null directly, overriding
        /// the CallerMemberName default.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
