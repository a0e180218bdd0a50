namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// Whether the operator has entered the station's password (or the station has none), which
	/// allows the normal mode with its setting functions; otherwise the program runs in monitor
	/// mode.
	/// </summary>
	public class PasswordControl
	{
		public bool Confirmed { get; private set; }

		/// <summary>
		/// Confirms when the station has no password or the entry equals it.
		/// </summary>
		public bool Confirm(SystemParameterModel station, string entered)
		{
			Confirmed = !station.IsPasswordSet || entered == station.Password;
			return Confirmed;
		}

		/// <summary>Monitor mode chosen.</summary>
		public void Reset()
		{
			Confirmed = false;
		}
	}
}
