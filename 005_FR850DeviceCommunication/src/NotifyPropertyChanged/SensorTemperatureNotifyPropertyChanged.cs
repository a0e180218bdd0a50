/*
 * Bindable holder for a list of temperature strings, implementing ISensorTemperature. Only
 * assigning a whole new list raises PropertyChanged; adding to or editing the existing List in
 * place notifies nobody.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FR850_DeviceCommunication.Interface;

namespace FR850_DeviceCommunication.NotifyPropertyChanged;

public class SensorTemperatureNotifyPropertyChanged : INotifyPropertyChanged, ISensorTemperature
{
    private List<string> _tempList;
    public List<string> TemperatureList {
        get => _tempList;
        set {
            _tempList = value;
            OnPropertyChanged(nameof(TemperatureList));
        }
    }

#nullable enable
    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
