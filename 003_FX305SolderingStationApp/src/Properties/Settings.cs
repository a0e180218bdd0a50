/*
 * Keeps the main window's maximized state and bounds per user through ApplicationSettingsBase;
 * each property reads and writes the indexer entry named after itself.
 */
using System.Configuration;

namespace FX305_SolderingStationApp.Properties
{
	/// <summary>
	/// User-scoped window placement kept between runs. The defaults are -1, which
	/// MainWindow.RecoverWindowPosition refuses, so a first run keeps the XAML size and position.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// One shared instance, wrapped by Synchronized so the settings collection can be reached
		/// from several threads.
		/// </summary>
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool WindowMax
		{
			// nameof keeps the indexer key equal to the property name, and the cast needs the
			// stored value to have the declared type.
			get { return (bool)this[nameof(WindowMax)]; }
			set { this[nameof(WindowMax)] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("-1")]
		public double WindowLeft
		{
			// Declared as double, so the "-1" default string is parsed as a double and the cast
			// succeeds.
			get { return (double)this[nameof(WindowLeft)]; }
			set { this[nameof(WindowLeft)] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("-1")]
		public double WindowTop
		{
			get { return (double)this[nameof(WindowTop)]; }
			set { this[nameof(WindowTop)] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("-1")]
		public double WindowHeight
		{
			get { return (double)this[nameof(WindowHeight)]; }
			set { this[nameof(WindowHeight)] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("-1")]
		public double WindowWidth
		{
			get { return (double)this[nameof(WindowWidth)]; }
			set { this[nameof(WindowWidth)] = value; }
		}
	}
}
