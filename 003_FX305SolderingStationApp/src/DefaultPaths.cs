using System;
using System.IO;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// Folders the program uses when the application settings name none: the log and the local
	/// settings files under the user's local application data, the result files under Documents.
	/// </summary>
	public static class DefaultPaths
	{
		private static readonly string ApplicationData = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FX305_SolderingStationApp");

		private static readonly string Documents = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FX-305");

		public static string LogDirectory { get; } = Path.Combine(ApplicationData, "Log");

		public static string SettingDirectory { get; } = Path.Combine(ApplicationData, "Setting");

		public static string DefaultAutoCalResultFileLocation { get; } = Path.Combine(Documents, "AutoCalibrationResult");

		public static string DefaultSensorTemperatureFileLocation { get; } = Path.Combine(Documents, "SensorTemperature");
	}
}
