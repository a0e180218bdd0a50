/*
 * Holds a temperature list and a display string and raises PropertyChanged whenever either
 * property is assigned. No equality check is made, so assigning the same value again still raises
 * the event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication.NotifyPropertyChanged;

/// <summary>
/// Change-notifying holder for the sensor temperature list and the displayed temperature.
/// </summary>
public class SensorTemperatureNotifyPropertyChanged : INotifyPropertyChanged, ISensorTemperature
{
    private List<string> _tempList;
    public List<string> TemperatureList {
        get => _tempList;
        set {
            // Only replacing the list notifies. Adding to or removing from the existing list in
            // place raises nothing, because only this setter calls OnPropertyChanged.
            _tempList = value;
            OnPropertyChanged(nameof(TemperatureList));
        }
    }

    private string _displayTemperature;
    public string DisplayTemperature {
        get => _displayTemperature;
        set {
            _displayTemperature = value;
            OnPropertyChanged(nameof(DisplayTemperature));
        }
    }

#nullable enable
    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
