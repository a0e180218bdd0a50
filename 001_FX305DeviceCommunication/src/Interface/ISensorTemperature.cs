/*
 * Holds sensor temperatures as a list of strings plus a separate display string.
 */
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Interface
{
    /// <summary>
    /// センサー温度取得インターフェース
    /// </summary>
    public interface ISensorTemperature
    {
        List<string> TemperatureList { get; set; }
        string DisplayTemperature { get; set; }
    }
}
