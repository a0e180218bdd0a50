/*
 * Bindable holder for the latest change reports from the station. It keeps an operation state,
 * grip ID and temperature update interval for each of three channels, plus the measuring channel,
 * measured temperature, leak voltage and tip-to-earth resistance. Each setter stores its value,
 * then raises PropertyChanged with its own property name, so bound views refresh. The setters do
 * not compare old and new values, so assigning the same value again still raises the event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Interface;

namespace FX973_DeviceCommunication.NotifyPropertyChanged
{
    public class ModifyResultNotifyPropertyChanged : INotifyPropertyChanged, IModifyResult
    {
        /// <summary>
        /// Handlers of PropertyChanged run on whichever thread calls a setter, so a caller off the
        /// UI thread brings the handlers there too.
        /// </summary>
        public ChannelOperationStatusCode Channel1OperationStatus
            { get => _channel1OperateStatus;
            set { _channel1OperateStatus = value; OnPropertyChanged(); }
                }
        public ChannelOperationStatusCode Channel2OperationStatus
            {
            get => _channel2OperateStatus;
            set { _channel2OperateStatus = value; OnPropertyChanged(); }
            }
        public ChannelOperationStatusCode Channel3OperationStatus
        {
            get => _channel3OperateStatus;
            set { _channel3OperateStatus = value; OnPropertyChanged(); }
        }
        public string Channel1GripId
            { get => _channel1GripId;
            set { _channel1GripId = value; OnPropertyChanged(); }
            }
        public string Channel2GripId
            { get => _channel2GripId;
            set { _channel2GripId = value; OnPropertyChanged(); }
            }
        public string Channel3GripId
            { get => _channel3GripId;
            set { _channel3GripId = value; OnPropertyChanged(); }
            }
        public string Channel1TemperatureUpdateInterval
            { get => _channel1TemperatureUpdateInterval;
            set { _channel1TemperatureUpdateInterval = value; OnPropertyChanged(); }
            }
        public string Channel2TemperatureUpdateInterval
            { get => _channel2TemperatureUpdateInterval;
            set {_channel2TemperatureUpdateInterval = value; OnPropertyChanged(); }
            }
        public string Channel3TemperatureUpdateInterval
        {
            get => _channel3TemperatureUpdateInterval;
            set { _channel3TemperatureUpdateInterval = value; OnPropertyChanged(); }
        }
        public string MeasurementTemperature
            { get => _measurementTemperature;
            set { _measurementTemperature = value; OnPropertyChanged(); }
            }
        /// <summary>
        /// This property's backing field is _channelStatus, unlike the others, whose fields follow
        /// the property names.
        /// </summary>
        public ChannelStatus MeasureChannel
        {
            get => _channelStatus;
            set { _channelStatus = value; OnPropertyChanged(); }
        }
        public string LeakVolt
            { get => _leakVolt;
            set { _leakVolt = value; OnPropertyChanged(); }
            }
        public string TipEarthResistance
            { get => _tipEarthResistance;
            set { _tipEarthResistance = value; OnPropertyChanged(); }
            }

        /// <summary>
        /// Until a setter runs, each operation state reads as RUN, the zero value, MeasureChannel
        /// reads as All, also zero, and each string reads as null.
        /// </summary>
        private ChannelOperationStatusCode _channel1OperateStatus;
        private ChannelOperationStatusCode _channel2OperateStatus;
        private ChannelOperationStatusCode _channel3OperateStatus;
        private string _channel1GripId;
        private string _channel2GripId;
        private string _channel3GripId;
        private string _channel1TemperatureUpdateInterval;
        private string _channel2TemperatureUpdateInterval;
        private string _channel3TemperatureUpdateInterval;
        private string _measurementTemperature;
        private ChannelStatus _channelStatus;
        private string _leakVolt;
        private string _tipEarthResistance;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name, for example
        /// LeakVolt. The null-conditional invoke does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
