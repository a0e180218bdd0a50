/*
 * Checks the files the application writes for a station: auto-calibration results appended as CSV
 * rows to a month file and read back the way the history dialog parses them, and sensor
 * temperatures auto-saved in files split by the division interval. Both writers turn a location
 * that cannot hold their files into a RecordingErrorException. The calibration model's count of
 * stable readings and its end on a run cut short are tested without files. Each test works in a
 * TestFolder, whose settings object carries the file locations into the writers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Exceptions;
using FX305_SolderingStationApp.Models;
using Microsoft.VisualBasic.FileIO;
using Xunit;

namespace FX305_SolderingStationApp.Tests
{
	public class ResultFileTests
	{
		/// <summary>Rows after the header, read as the history dialog reads them.</summary>
		private static List<string[]> ReadAsHistoryDialog(string path)
		{
			var rows = new List<string[]>();
			using (var parser = new TextFieldParser(path, Encoding.GetEncoding("UTF-8")))
			{
				parser.TextFieldType = FieldType.Delimited;
				parser.SetDelimiters(",");
				parser.HasFieldsEnclosedInQuotes = true;
				// Whitespace is not trimmed, so padded values reach the asserts exactly as
				// written.
				parser.TrimWhiteSpace = false;
				while (!parser.EndOfData)
				{
					var header = parser.LineNumber == 1;
					var fields = parser.ReadFields();
					if (!header)
						rows.Add(fields);
				}
			}
			return rows;
		}

		[Fact]
		public void CalibrationResultIsAppendedToTheMonthFileTheHistoryDialogReads()
		{
			using (var folder = new TestFolder())
			{
				// The results subfolder is not created here, so the file listing below only works
				// if the writer makes it.
				folder.Setting.AutoCalResultFileLocation = Path.Combine(folder.Path, "results");
				var model = new AutoCalibrationModel(folder.Setting);
				// The model's values land in the row: the first and last measured temperatures in
				// columns 5 and 6, the Start argument 3 in column 7 and the offset 11 in column 8.
				model.Start(3);
				model.MeasurementTemp = 342;
				model.Offset = 11;
				model.MeasurementTemp = 349;
				model.SetResultPass();

				var writer = AutoCalResultFileWriter.Create(folder.Setting);
				writer.Write("ABC", 350, model, TempUnit.Celsius, "Sn_Ag_Cu", "75", "OFF");
				// A second write with another ID goes to the same month file as a second row.
				writer.Write("ABD", 350, model, TempUnit.Celsius, "Sn", "100", "120");

				var file = Directory.GetFiles(folder.Setting.AutoCalResultFileLocation, "FX-305CAL_*").Single();
				var nameParts = Path.GetFileNameWithoutExtension(file).Split('_');
				// The name's second and third underscore-separated parts together equal the
				// current year and month.
				Assert.Equal(DateTime.Now.ToString("yyyyMM"), nameParts[1] + nameParts[2]);

				var rows = ReadAsHistoryDialog(file);
				Assert.Equal(2, rows.Count);
				var row = rows[0];
				Assert.Equal(15, row.Length);
				Assert.Equal("ABC", row[0]);
				Assert.Equal(DateTime.Today, Convert.ToDateTime(row[1]).Date);
				Assert.Equal("PASS", row[2]);
				Assert.Equal(350, TemperatureConverter.ParseTemperature(row[3]));
				Assert.EndsWith("C", row[3]);
				Assert.Equal("-5/5", row[4]);
				Assert.Equal(new[] { 342, 349, 3, 11 }, row.Skip(5).Take(4).Select(TemperatureConverter.ParseTemperature));
				// Columns 9 onward end with the last three Write arguments in order, after two
				// "---" fields and an "OFF" that this test does not set.
				Assert.Equal(new[] { "---", "---", "OFF", "Sn_Ag_Cu", "75", "OFF" }, row.Skip(9));
				Assert.Equal("ABD", rows[1][0]);
			}
		}

		[Fact]
		public void CalibrationResultThatCannotBeWrittenRaisesRecordingError()
		{
			using (var folder = new TestFolder())
			{
				var notAFolder = Path.Combine(folder.Path, "file");
				File.WriteAllText(notAFolder, "");
				// A plain file where a folder is expected makes the result file impossible to
				// create.
				folder.Setting.AutoCalResultFileLocation = notAFolder;
				var model = new AutoCalibrationModel(folder.Setting);
				model.SetResultFail();

				// The failure reaches the caller as RecordingErrorException.
				Assert.Throws<RecordingErrorException>(() =>
					AutoCalResultFileWriter.Create(folder.Setting).Write("ABC", 350, model, TempUnit.Celsius, "Sn", "50", "OFF"));
			}
		}

		[Fact]
		public void CalibrationWaitsForStableReadingsAndARunCutShortFails()
		{
			using (var folder = new TestFolder())
			{
				var model = new AutoCalibrationModel(folder.Setting);
				Assert.False(model.CheckTemperatureStable(2, TempUnit.Celsius));
				Assert.False(model.CheckTemperatureStable(5, TempUnit.Celsius));
				Assert.False(model.CheckTemperatureStable(6, TempUnit.Celsius));
				Assert.False(model.CheckTemperatureStable(8, TempUnit.Fahrenheit));
				Assert.False(model.CheckTemperatureStable(0, TempUnit.Fahrenheit));
				// Three stable readings in a row are needed, as the end of this test shows; 8, 0
				// and 9 °F are the run whose third call returns true, so 6 °C cannot count as
				// stable, or the call with 0 °F would already have been the third.
				Assert.True(model.CheckTemperatureStable(9, TempUnit.Fahrenheit));

				model.CheckAutoCalState();
				// Without Start, the state check leaves the state at None.
				Assert.Equal(AutoCalibrationProgressState.None, model.DisplayState);

				model.Start(0);
				model.CheckAutoCalState();
				// Start(0) followed by one state check ends the run at once and records FAIL.
				Assert.Equal(AutoCalibrationProgressState.CalibrationResultDisplayed, model.DisplayState);
				Assert.Equal("FAIL", model.Result);

				// A failed reading with a retry left sets the state back to Started (LogicModel):
				// the new offset must act, so the full number of stable readings is needed again.
				for (var i = 0; i < 3; i++)
					model.CheckTemperatureStable(0, TempUnit.Celsius);
				model.DisplayState = AutoCalibrationProgressState.AutoCalibrationStarted;
				// The three readings just made would already complete a run, yet after the state
				// is set back two more return false, so setting the state restarts the count.
				Assert.False(model.CheckTemperatureStable(0, TempUnit.Celsius));
				Assert.False(model.CheckTemperatureStable(0, TempUnit.Celsius));
				Assert.True(model.CheckTemperatureStable(0, TempUnit.Celsius));
			}
		}

		[Fact]
		public void TemperaturesAreAutoSavedInFilesOfTheDivisionInterval()
		{
			using (var folder = new TestFolder())
			{
				folder.Setting.SensorTemperatureFileLocation = folder.Path;
				folder.Setting.SensorTempFileDivisionInterval = 1;
				var writer = TemperatureFileWriter.AutoSaveCreate(folder.Setting);
				string path = null;
				decimal sum = 0;

				// Readings are 20 apart; the first file takes times 0, 20 and 40, and the fourth
				// reading opens a second file with its time column back at 0.
				writer.AutoWrite("ABC", 20m, ref path, ref sum, new List<int> { 300, 310, 320, 330 });
				// path and sum carry the current file and the next reading's time between calls;
				// after the first call path already names the second file.
				var second = path;
				writer.AutoWrite("ABC", 20m, ref path, ref sum, new List<int> { 340 });

				Assert.Equal(second, path);
				// sum is 40 after 330 at 0 and 340 at 20, which is the time the next reading would
				// get.
				Assert.Equal(40m, sum);
				var files = Directory.GetFiles(folder.Path, "FX-305TEMP_ABC_*.csv").OrderBy(f => f).ToArray();
				Assert.Equal(2, files.Length);
				var first = File.ReadAllLines(files.Single(f => f != second));
				// Skip(1) passes over each file's first line; rows hold ID, time and temperature.
				Assert.Equal(new[] { "ABC,0,300", "ABC,20,310", "ABC,40,320" }, first.Skip(1));
				Assert.Equal(new[] { "ABC,0,330", "ABC,20,340" }, File.ReadAllLines(second).Skip(1));
			}
		}

		[Fact]
		public void TemperaturesThatCannotBeSavedRaiseRecordingError()
		{
			using (var folder = new TestFolder())
			{
				var notAFolder = Path.Combine(folder.Path, "file");
				File.WriteAllText(notAFolder, "");
				// As with the calibration writer, a plain file in place of the folder makes the
				// save fail.
				folder.Setting.SensorTemperatureFileLocation = notAFolder;
				string path = null;
				decimal sum = 0;

				Assert.Throws<RecordingErrorException>(() =>
					TemperatureFileWriter.AutoSaveCreate(folder.Setting).AutoWrite("ABC", 1m, ref path, ref sum, new List<int> { 300 }));
			}
		}
	}
}
