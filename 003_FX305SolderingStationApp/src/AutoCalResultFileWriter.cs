using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Exceptions;
using FX305_SolderingStationApp.Interface;
using FX305_SolderingStationApp.Models;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// Appends each auto-calibration result to the month's file "FX-305CAL_yyyy_MM.csv" in
	/// AutoCalResultFileLocation, the file the history dialog reads: UTF-8, one header line, then
	/// one quoted row of 15 columns per run.
	/// </summary>
	public class AutoCalResultFileWriter
	{
		private const string Header = "Station ID,Date,Result,Setting temperature,Calibration range,Temperature before,Temperature after,"
			+ "Offset before,Offset after,Leak voltage,Tip to ground resistance,Tip change,Solder type,Pot size,Life timer";

		/// <summary>The date column, as AutoCalibrationModel.DisplayTime holds the end of a run.</summary>
		public const string DateFormat = "yyyy/MM/dd HH:mm:ss";

		private readonly string _folder;

		private AutoCalResultFileWriter(string folder)
		{
			_folder = folder;
		}

		public static AutoCalResultFileWriter Create(IApplicationSetting setting)
		{
			return new AutoCalResultFileWriter(setting.AutoCalResultFileLocation);
		}

		/// <summary>
		/// Temperatures are written as the station sends them, number and unit letter ("0350C"),
		/// offsets with a sign place (" 005C"), the range as "MinLim/MaxLim"; a value not measured
		/// is "---". Throws RecordingErrorException when the file cannot be written.
		/// </summary>
		public void Write(string id, int settingTemp, AutoCalibrationModel model, TempUnit unit, string solderType, string potSize, string lifeTimerOrOff)
		{
			var date = DateTime.TryParseExact(model.DisplayTime, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var displayed)
				? displayed
				: DateTime.Now;
			var fields = new[]
			{
				id,
				date.ToString(DateFormat, CultureInfo.InvariantCulture),
				model.Result,
				TemperatureConverter.GetTemperatureString(settingTemp, unit),
				model.AutoCalibrationSetting.TempCalibrationMinLim + "/" + model.AutoCalibrationSetting.TempCalibrationMaxLim,
				Temperature(model.BeforeMeasurementTemp, unit),
				Temperature(model.MeasurementTemp, unit),
				Offset(model.BeforeOffset, unit),
				Offset(model.Offset, unit),
				model.LeakVolt ?? "---",
				model.TipEarthRes ?? "---",
				model.IsTipChanged ? "ON" : "OFF",
				solderType,
				potSize,
				lifeTimerOrOff,
			};
			var path = Path.Combine(_folder, "FX-305CAL_" + date.ToString("yyyy_MM") + ".csv");
			try
			{
				Directory.CreateDirectory(_folder);
				var lines = new List<string>();
				if (!File.Exists(path))
					lines.Add(Header);
				lines.Add(string.Join(",", Array.ConvertAll(fields, f => "\"" + (f ?? string.Empty).Replace("\"", "\"\"") + "\"")));
				File.AppendAllLines(path, lines, Encoding.UTF8);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				throw new RecordingErrorException(path, e);
			}
		}

		private static string Temperature(int? temp, TempUnit unit)
		{
			return temp.HasValue ? TemperatureConverter.GetTemperatureString(temp.Value, unit) : "---";
		}

		private static string Offset(int? offset, TempUnit unit)
		{
			return offset.HasValue ? TemperatureConverter.GetOffsetTemperatureString(offset.Value, unit) : "---";
		}
	}
}
