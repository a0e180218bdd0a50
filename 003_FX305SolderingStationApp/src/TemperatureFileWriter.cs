using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using FX305_SolderingStationApp.Exceptions;
using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// Auto-saves the tip temperatures to CSV files in SensorTemperatureFileLocation. A file holds
	/// SensorTempFileDivisionInterval minutes of readings; the next reading starts a new file.
	/// </summary>
	public class TemperatureFileWriter
	{
		private const string Header = "Station ID,Time[s],Sensor temperature";

		private readonly string _folder;
		private readonly decimal _divisionSeconds;

		private TemperatureFileWriter(string folder, int divisionMinutes)
		{
			_folder = folder;
			_divisionSeconds = divisionMinutes * 60m;
		}

		public static TemperatureFileWriter AutoSaveCreate(IApplicationSetting setting)
		{
			return new TemperatureFileWriter(setting.SensorTemperatureFileLocation, setting.SensorTempFileDivisionInterval);
		}

		/// <summary>
		/// Writes one row per temperature, "id,seconds,temperature", the readings interval seconds
		/// apart. path and sum carry the open file and its elapsed seconds from call to call: a null
		/// path, or a sum that has reached the division interval, starts a new file
		/// "FX-305TEMP_id_yyyyMMdd_HHmmssfff.csv" (a number added if it exists) at 0 s. Throws RecordingErrorException when the
		/// file cannot be written.
		/// </summary>
		public void AutoWrite(string id, decimal interval, ref string path, ref decimal sum, List<int> temps)
		{
			var lines = new List<string>();
			try
			{
				foreach (var temp in temps)
				{
					if (path == null || sum >= _divisionSeconds)
					{
						Flush(path, lines);
						Directory.CreateDirectory(_folder);
						var name = Path.Combine(_folder, "FX-305TEMP_" + id + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff"));
						path = name + ".csv";
						for (var n = 1; File.Exists(path); n++)
							path = name + "_" + n + ".csv";
						lines.Add(Header);
						sum = 0;
					}
					lines.Add(id + "," + sum.ToString(CultureInfo.InvariantCulture) + "," + temp);
					sum += interval;
				}
				Flush(path, lines);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				throw new RecordingErrorException(path, e);
			}
		}

		private static void Flush(string path, List<string> lines)
		{
			if (lines.Count == 0)
				return;
			File.AppendAllLines(path, lines, Encoding.UTF8);
			lines.Clear();
		}
	}
}
