using System.IO;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Models;
using Xunit;

namespace FX305_SolderingStationApp.Tests
{
	public class ApplicationSettingTests
	{
		/// <summary>
		/// Two starts as the program runs them: the common file at start, the station's file from its
		/// first answer (LogicModel moves the data there and switches the menu and calibration
		/// settings to it); the graph, unit and language settings keep the common object. The next
		/// start reads every chosen value through both, so LogicModel's copy finds nothing different.
		/// </summary>
		[Fact]
		public void ValuesChosenInOneStartAreInForceThroughBothFilesInTheNext()
		{
			using (var folder = new TestFolder())
			{
				var common = ApplicationSettingReaderWriter.Create(string.Empty, string.Empty);
				var station = ApplicationSettingReaderWriter.Create("COMTEST", folder.StationId);
				common.LoadLocalSettingData();
				station.ForceSaveLocalSettingFile(common.LocalsettingFileData);
				station.PortName = "COMTEST";

				station.AutoCalResultFileLocation = "/tmp/results";
				station.SensorTempSaveMethod = SensorTempSaveMethod.Auto;
				station.SensorTempFileDivisionInterval = 15;
				station.TempCalibrationMinLim = -9;
				station.IsMeasureLeakVolt = true;
				common.DisplayTime = 120;
				common.MaxDisplayTemperature = 450;
				common.TempUnit = TempUnit.Fahrenheit;
				common.Locale = ApplicationLocale.ja;

				var nextCommon = ApplicationSettingReaderWriter.Create(string.Empty, string.Empty);
				Assert.Equal("COMTEST", nextCommon.PortName);
				var nextStation = ApplicationSettingReaderWriter.Create(nextCommon.PortName, folder.StationId);
				Assert.Equal(station.LocalSettingFilePath, nextStation.LocalSettingFilePath);
				foreach (var read in new[] { nextCommon, nextStation })
				{
					Assert.Equal("/tmp/results", read.AutoCalResultFileLocation);
					Assert.Equal(SensorTempSaveMethod.Auto, read.SensorTempSaveMethod);
					Assert.Equal(15, read.SensorTempFileDivisionInterval);
					Assert.Equal(-9, read.TempCalibrationMinLim);
					Assert.True(read.IsMeasureLeakVolt);
					Assert.Equal(120, read.DisplayTime);
					Assert.Equal(450, read.MaxDisplayTemperature);
					Assert.Equal(TempUnit.Fahrenheit, read.TempUnit);
					Assert.Equal(ApplicationLocale.ja, read.Locale);
				}
			}
		}

		[Fact]
		public void UnreadableValuesGiveDefaultsAndOnlyStoredValuesCountAsSet()
		{
			using (var folder = new TestFolder())
			{
				var setting = ApplicationSettingReaderWriter.Create(string.Empty, string.Empty);
				Assert.False(setting.IsSettingLocale);
				Assert.False(setting.IsSettingMaxDisplayTemperature);

				setting.ForceSaveLocalSettingFile("ConnectionTimeout=abc\r\nTempUnit=Kelvin\r\nLocale=zh\r\nno separator\r\n");

				Assert.Equal(1000, setting.ConnectionTimeout);
				Assert.Equal(TempUnit.Celsius, setting.TempUnit);
				Assert.Equal(ApplicationLocale.zh, setting.Locale);
				Assert.True(setting.IsSettingLocale);
				Assert.False(setting.IsSettingMaxDisplayTemperature);
			}
		}

		/// <summary>
		/// The steps LogicModel takes when the station answers on another port: its data moves to the
		/// new port's file and the old station file goes; the common file stays.
		/// </summary>
		[Fact]
		public void LocalDataMovesToTheNewPortsFileAndTheOldStationFileIsRemoved()
		{
			using (var folder = new TestFolder())
			{
				var old = folder.Setting;
				old.RetryTimes = 4;
				var moved = ApplicationSettingReaderWriter.Create("COMMOVE", folder.StationId);
				try
				{
					old.LoadLocalSettingData();
					moved.ForceSaveLocalSettingFile(old.LocalsettingFileData);
					moved.Remove_OldApplicationSettingFile(old.LocalSettingFilePath);
					var common = ApplicationSettingReaderWriter.Create(string.Empty, string.Empty);
					moved.Remove_OldApplicationSettingFile(common.LocalSettingFilePath);

					Assert.False(old.IsLocalSettingFileExist);
					Assert.True(common.IsLocalSettingFileExist);
					Assert.Contains("RetryTimes=4", ApplicationSettingReaderWriter.Create("COMMOVE", folder.StationId).LocalsettingFileData);
				}
				finally
				{
					File.Delete(moved.LocalSettingFilePath);
				}
			}
		}

		/// <summary>
		/// Setting > Language stores the locale, and what is read from the resources afterwards
		/// (windows opened from then on) is in that language.
		/// </summary>
		[Fact]
		public void ChosenLanguageIsStoredAndTheResourcesAreReadInIt()
		{
			using (var folder = new TestFolder())
			{
				var language = new ModelMenuSettingLanguage(folder.Setting);
				try
				{
					language.ChangeLanguageCommand.Execute("ja");
					Assert.Equal(ApplicationLocale.ja, ApplicationSettingReaderWriter.Create(string.Empty, string.Empty).Locale);
					Assert.Equal("ファイル", Properties.Resources.Menu_File);
				}
				finally
				{
					language.ChangeLanguageCommand.Execute("en");
				}
			}
		}

		[Fact]
		public void DialogEditsStayOnTheCloneUntilSaved()
		{
			using (var folder = new TestFolder())
			{
				var live = new TempGraphTempSetting(folder.Setting);
				var clone = live.Clone();
				clone.MaxDisplayTemperature = 450;
				Assert.Equal(530, live.MaxDisplayTemperature);

				clone.SaveCommand.Execute(null);
				Assert.Equal(450, live.MaxDisplayTemperature);
				Assert.Equal(450, ApplicationSettingReaderWriter.Create("COMTEST", folder.StationId).MaxDisplayTemperature);

				clone.MaxDisplayTemperature = 400;
				clone.InitializeSetting();
				Assert.Equal(450, clone.MaxDisplayTemperature);
			}
		}
	}
}
