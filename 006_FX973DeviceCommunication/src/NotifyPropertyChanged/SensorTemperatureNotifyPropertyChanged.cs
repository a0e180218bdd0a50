/*
 * Bindable holder for temperature reading lists: one list per channel for three channels, each
 * with a matching second-sensor list. Each setter replaces the whole list and raises
 * PropertyChanged with that property's name. Adding to or removing from a list in place raises
 * nothing, so views update only when a new list is assigned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX973_DeviceCommunication.Interface;

namespace FX973_DeviceCommunication.NotifyPropertyChanged
{
    public class SensorTemperatureNotifyPropertyChanged : INotifyPropertyChanged, ISensorTemperature
    {
        /// <summary>
        /// All six lists are null until they are first assigned, so readers must handle null.
        /// </summary>
        private List<string> _tempList;
        private List<string> _sensor2TempList;
        private List<string> _channel2TempList;
        private List<string> _sensor2Channel2TemperatureList;
        private List<string> _channel3TempList;
        private List<string> _sensor2Channel3TemperatureList;
        
        /// <summary>
        /// The channel 1 lists are named TemperatureList and Sensor2TempList, without a channel
        /// number.
        /// </summary>
        public List<string> TemperatureList
        {
            get => _tempList;
            set { _tempList = value; OnPropertyChanged(); }
        }
        public List<string> Sensor2TempList
        {
            get => _sensor2TempList;
            set { _sensor2TempList = value; OnPropertyChanged(); }
        }
        public List<string> Channel2TemperatureList
        {
            get => _channel2TempList;
            set { _channel2TempList = value; OnPropertyChanged(); }
        }
        public List<string> Sensor2Channel2TemperatureList
        {
            get => _sensor2Channel2TemperatureList;
            set { _sensor2Channel2TemperatureList = value; OnPropertyChanged(); }
        }
        public List<string> Channel3TemperatureList
        {
            get => _channel3TempList;
            set { _channel3TempList = value; OnPropertyChanged(); }
        }
        public List<string> Sensor2Channel3TemperatureList
        {
            get => _sensor2Channel3TemperatureList;
            set { _sensor2Channel3TemperatureList = value; OnPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the setter's property name, such as Channel3TemperatureList;
        /// nothing is raised when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
