/*
 * Holds temperature readings as a replaceable list of strings.
 */
using System.Collections.Generic;

namespace FR850_DeviceCommunication.Interface
{
    public interface ISensorTemperature
    {
        List<string> TemperatureList { get; set; }
    }
}
