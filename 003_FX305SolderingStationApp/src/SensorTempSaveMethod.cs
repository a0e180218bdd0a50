/*
 * Two-value choice, Auto or Manual, stored in the setting interface's SensorTempSaveMethod
 * property.
 */
namespace FX305_SolderingStationApp
{
	public enum SensorTempSaveMethod
	{
		Auto,
		Manual
	}
}
