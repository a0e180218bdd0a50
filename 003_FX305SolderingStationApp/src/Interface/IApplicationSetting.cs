/*
 * Declares the application's settings as properties: the port, the timeout, the locale, the log
 * level, the temperature unit, file locations, chart ranges, calibration limits, retries and
 * measurement flags. It also declares methods that copy, save, load and remove the local setting
 * file. The IsSetting and IsFunctionWindow flags are read-only, and their paired values are
 * settable.
 */
using System.Diagnostics;
using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_SolderingStationApp.Interface
{
	public interface IApplicationSetting
	{
		string PortName { get; set; }
		int ConnectionTimeout { get; set; }
		ApplicationLocale Locale { get; set; }
		bool IsSettingLocale { get; }
		SourceLevels LogLevel { get; }
		TempUnit TempUnit { get; set; }
		bool IsFunctionWindow { get; }
		string FunctionWindow { get; set; }
		string ParameterFileLocation { get; set; }
		string AutoCalResultFileLocation { get; set; }
		string SensorTemperatureFileLocation { get; set; }
		/// <summary>
		/// Holds the Auto or Manual choice; the division interval below is a plain int with no unit
		/// declared.
		/// </summary>
		SensorTempSaveMethod SensorTempSaveMethod { get; set; }
		int SensorTempFileDivisionInterval { get; set; }
		int DisplayTime { get; set; }
		int TimeScaleInterval { get; set; }
		bool IsSettingMaxDisplayTemperature { get; }
		int MaxDisplayTemperature { get; set; }
		int MinDisplayTemperature { get; set; }
		int TempScaleInterval { get; set; }
		int TempCalibrationMaxLim { get; set; }
		int TempCalibrationMinLim { get; set; }
		int RetryTimes { get; set; }
		bool IsMeasureLeakVolt { get; set; }
		bool IsMeasureTipEarthRes { get; set; }

		void CopyTemplate(string data);
		/// <summary>
		/// These members expose the local file's path, its text and whether it exists.
		/// </summary>
		string LocalSettingFilePath { get; }
		string LocalsettingFileData { get; }
		bool IsLocalSettingFileExist { get; }
		void ForceSaveLocalSettingFile(string wFileData);
		void LoadLocalSettingData();
		void Remove_OldApplicationSettingFile(string filePath);
        }
}
