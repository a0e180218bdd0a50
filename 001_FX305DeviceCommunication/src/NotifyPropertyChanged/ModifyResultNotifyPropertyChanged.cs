/*
 * Holds five string values for one modify result and raises PropertyChanged after every setter
 * call, so that bound listeners see each change. Each setter first stores the value and then
 * notifies with the property's own name. No equality check is made, so assigning the same value
 * again still raises the event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication.NotifyPropertyChanged
{
    public class ModifyResultNotifyPropertyChanged : INotifyPropertyChanged, IModifyResult
    {
        private string _gripId;
        public string GripId
        {
            get => _gripId;
            set
            {
                _gripId = value;
                OnPropertyChanged(nameof(GripId));
            }
        }

        private string _temperatureUpdateInterval;
        public string TemperatureUpdateInterval
        {
            get => _temperatureUpdateInterval;
            set
            {
                _temperatureUpdateInterval = value;
                OnPropertyChanged(nameof(TemperatureUpdateInterval));
            }
        }

        private string _measurementTemperature;
        public string MeasurementTemperature
        {
            get => _measurementTemperature;
            set
            {
                _measurementTemperature = value;
                OnPropertyChanged(nameof(MeasurementTemperature));
            }
        }

        private string _leakVolt;
        public string LeakVolt
        {
            get => _leakVolt;
            set
            {
                _leakVolt = value;
                OnPropertyChanged(nameof(LeakVolt));
            }
        }

        private string _tipEarthResistance;
        public string TipEarthResistance
        {
            get => _tipEarthResistance;
            set
            {
                _tipEarthResistance = value;
                OnPropertyChanged(nameof(TipEarthResistance));
            }
        }

#nullable enable
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The setters pass the name explicitly through nameof; CallerMemberName only supplies the
        /// name when a caller omits it.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            // With no subscribers the null-conditional call does nothing. Handlers run
            // synchronously on the thread that called the setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
