/*
 * Holds temperature readings as string lists for a first and second sensor on each of three
 * channels. The first channel's lists carry no channel number.
 */
using System.Collections.Generic;

namespace FX973_DeviceCommunication.Interface
{
    public interface ISensorTemperature
    {
        List<string> TemperatureList { get; set; }
        List<string> Sensor2TempList { get; set; }
        List<string> Channel2TemperatureList { get; set; }
        List<string> Sensor2Channel2TemperatureList { get; set; }
        List<string> Channel3TemperatureList { get; set; }
        List<string> Sensor2Channel3TemperatureList { get; set; }
    }
}
