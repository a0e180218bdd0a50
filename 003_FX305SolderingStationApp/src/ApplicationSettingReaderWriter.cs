using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// The application settings, kept in one local file per port and station id under
	/// DefaultPaths.SettingDirectory ("ApplicationSetting[_port][_id].txt"). A file holds one
	/// "Name=Value" line per setting; a value that is missing or unreadable gives its default.
	/// LogicModel copies the values into a station's file at every connect, so there is one set of
	/// values: each setter writes it to this file and to the common file at once, and every value
	/// but the port is read from the common file, so all objects see what any of them wrote.
	/// </summary>
	public class ApplicationSettingReaderWriter : IApplicationSetting
	{
		private const string FileNamePrefix = "ApplicationSetting";
		private static readonly string CommonFilePath = Path.Combine(DefaultPaths.SettingDirectory, FileNamePrefix + ".txt");
		private readonly string _portName;

		private ApplicationSettingReaderWriter(string portName, string stationId)
		{
			_portName = portName ?? string.Empty;
			var name = FileNamePrefix;
			foreach (var part in new[] { portName, stationId }.Where(p => !string.IsNullOrEmpty(p)))
			{
				name += "_" + string.Concat(part.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '-' : c));
			}
			LocalSettingFilePath = Path.Combine(DefaultPaths.SettingDirectory, name + ".txt");
			LoadLocalSettingData();
		}

		/// <summary>
		/// Reads the settings file of the port and station id; empty strings name the common file
		/// used before any station has answered.
		/// </summary>
		public static IApplicationSetting Create(string portName, string stationId)
		{
			return new ApplicationSettingReaderWriter(portName, stationId);
		}

		/// <summary>
		/// The port of this setting, read from this file; a port set on a station's file is also kept
		/// in the common file, whose port the next start tries first.
		/// </summary>
		public string PortName { get => Get(nameof(PortName), _portName); set => Set(nameof(PortName), value); }
		public int ConnectionTimeout { get => GetInt(nameof(ConnectionTimeout), 1000); set => Set(nameof(ConnectionTimeout), value); }
		public ApplicationLocale Locale { get => GetEnum(nameof(Locale), ApplicationLocale.en); set => Set(nameof(Locale), value); }
		public bool IsSettingLocale => Get(nameof(Locale), null) != null;
		public SourceLevels LogLevel => GetEnum(nameof(LogLevel), SourceLevels.Information);
		public TempUnit TempUnit { get => GetEnum(nameof(TempUnit), TempUnit.Celsius); set => Set(nameof(TempUnit), value); }
		public bool IsFunctionWindow => Get(nameof(FunctionWindow), null) != null;
		public string FunctionWindow { get => Get(nameof(FunctionWindow), string.Empty); set => Set(nameof(FunctionWindow), value); }
		public string ParameterFileLocation { get => Get(nameof(ParameterFileLocation), string.Empty); set => Set(nameof(ParameterFileLocation), value); }
		public string AutoCalResultFileLocation { get => Get(nameof(AutoCalResultFileLocation), DefaultPaths.DefaultAutoCalResultFileLocation); set => Set(nameof(AutoCalResultFileLocation), value); }
		public string SensorTemperatureFileLocation { get => Get(nameof(SensorTemperatureFileLocation), DefaultPaths.DefaultSensorTemperatureFileLocation); set => Set(nameof(SensorTemperatureFileLocation), value); }
		public SensorTempSaveMethod SensorTempSaveMethod { get => GetEnum(nameof(SensorTempSaveMethod), SensorTempSaveMethod.Manual); set => Set(nameof(SensorTempSaveMethod), value); }
		/// <summary>Minutes of temperature data per auto-save file (1 to 120).</summary>
		public int SensorTempFileDivisionInterval { get => GetInt(nameof(SensorTempFileDivisionInterval), 60); set => Set(nameof(SensorTempFileDivisionInterval), value); }
		/// <summary>Seconds of the live temperature graph's time axis.</summary>
		public int DisplayTime { get => GetInt(nameof(DisplayTime), 60); set => Set(nameof(DisplayTime), value); }
		public int TimeScaleInterval { get => GetInt(nameof(TimeScaleInterval), 10); set => Set(nameof(TimeScaleInterval), value); }
		public bool IsSettingMaxDisplayTemperature => Get(nameof(MaxDisplayTemperature), null) != null;
		public int MaxDisplayTemperature { get => GetInt(nameof(MaxDisplayTemperature), TempUnit == TempUnit.Fahrenheit ? 990 : 530); set => Set(nameof(MaxDisplayTemperature), value); }
		public int MinDisplayTemperature { get => GetInt(nameof(MinDisplayTemperature), 0); set => Set(nameof(MinDisplayTemperature), value); }
		public int TempScaleInterval { get => GetInt(nameof(TempScaleInterval), 50); set => Set(nameof(TempScaleInterval), value); }
		public int TempCalibrationMaxLim { get => GetInt(nameof(TempCalibrationMaxLim), 5); set => Set(nameof(TempCalibrationMaxLim), value); }
		public int TempCalibrationMinLim { get => GetInt(nameof(TempCalibrationMinLim), -5); set => Set(nameof(TempCalibrationMinLim), value); }
		public int RetryTimes { get => GetInt(nameof(RetryTimes), 2); set => Set(nameof(RetryTimes), value); }
		public bool IsMeasureLeakVolt { get => GetBool(nameof(IsMeasureLeakVolt)); set => Set(nameof(IsMeasureLeakVolt), value); }
		public bool IsMeasureTipEarthRes { get => GetBool(nameof(IsMeasureTipEarthRes)); set => Set(nameof(IsMeasureTipEarthRes), value); }

		public string LocalSettingFilePath { get; }
		public string LocalsettingFileData { get; private set; } = string.Empty;
		public bool IsLocalSettingFileExist => File.Exists(LocalSettingFilePath);

		/// <summary>
		/// Writes the given text as this file's contents only when the file does not exist yet.
		/// </summary>
		public void CopyTemplate(string data)
		{
			if (!IsLocalSettingFileExist)
				ForceSaveLocalSettingFile(data);
		}

		public void ForceSaveLocalSettingFile(string wFileData)
		{
			WriteFile(LocalSettingFilePath, wFileData ?? string.Empty);
			LoadLocalSettingData();
		}

		/// <summary>
		/// Reads the file again into LocalsettingFileData; no file gives empty data.
		/// </summary>
		public void LoadLocalSettingData()
		{
			LocalsettingFileData = ReadValues(LocalSettingFilePath, out _);
		}

		/// <summary>
		/// Deletes the settings file a station was kept under before it moved to this one. The
		/// common file (no port, no id) stays, since the next start reads its last port.
		/// </summary>
		public void Remove_OldApplicationSettingFile(string filePath)
		{
			if (string.IsNullOrEmpty(filePath) || filePath == LocalSettingFilePath
				|| Path.GetFileNameWithoutExtension(filePath) == FileNamePrefix)
				return;
			if (File.Exists(filePath))
				File.Delete(filePath);
		}

		/// <summary>
		/// The file's text, and its values by name.
		/// </summary>
		private static string ReadValues(string path, out Dictionary<string, string> values)
		{
			var data = File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : string.Empty;
			values = new Dictionary<string, string>();
			foreach (var line in data.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				var separator = line.IndexOf('=');
				if (separator > 0)
					values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
			}
			return data;
		}

		private string Get(string name, string defaultValue)
		{
			ReadValues(name == nameof(PortName) ? LocalSettingFilePath : CommonFilePath, out var values);
			return values.TryGetValue(name, out var value) ? value : defaultValue;
		}

		private int GetInt(string name, int defaultValue)
		{
			return int.TryParse(Get(name, null), out var value) ? value : defaultValue;
		}

		private bool GetBool(string name)
		{
			return bool.TryParse(Get(name, null), out var value) && value;
		}

		private T GetEnum<T>(string name, T defaultValue) where T : struct
		{
			return Enum.TryParse(Get(name, null), out T value) && Enum.IsDefined(typeof(T), value) ? value : defaultValue;
		}

		/// <summary>
		/// Reads each file again before writing it, so values another object wrote there stay.
		/// </summary>
		private void Set(string name, object value)
		{
			foreach (var path in new[] { CommonFilePath, LocalSettingFilePath }.Distinct())
			{
				ReadValues(path, out var values);
				values[name] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
				WriteFile(path, string.Concat(values.Select(v => v.Key + "=" + v.Value + "\r\n")));
			}
			LoadLocalSettingData();
		}

		private static void WriteFile(string path, string data)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, data, Encoding.UTF8);
		}
	}
}
