/*
 * Three locale values, held by the setting interface's Locale property.
 */
namespace FX305_SolderingStationApp
{
	public enum ApplicationLocale
	{
		ja,
		en,
		zh
	}
}
