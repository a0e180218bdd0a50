using System.IO;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Models;
using Xunit;

namespace FX305_SolderingStationApp.Tests
{
	public class ApplicationSettingTests
	{
		[Fact]
		public void SettingsAreWrittenAndReadBackPerPortAndStationId()
		{
			var id = TestFolder.NewStationId();
			var setting = ApplicationSettingReaderWriter.Create("COMTEST", id);
			var other = ApplicationSettingReaderWriter.Create("COMTEST", TestFolder.NewStationId());
			try
			{
				setting.TempUnit = TempUnit.Fahrenheit;
				setting.SensorTempSaveMethod = SensorTempSaveMethod.Auto;
				setting.SensorTempFileDivisionInterval = 15;
				setting.TempCalibrationMinLim = -9;
				setting.IsMeasureLeakVolt = true;
				setting.AutoCalResultFileLocation = "/tmp/results";

				var read = ApplicationSettingReaderWriter.Create("COMTEST", id);
				Assert.Equal(setting.LocalSettingFilePath, read.LocalSettingFilePath);
				Assert.Equal("COMTEST", read.PortName);
				Assert.Equal(TempUnit.Fahrenheit, read.TempUnit);
				Assert.Equal(SensorTempSaveMethod.Auto, read.SensorTempSaveMethod);
				Assert.Equal(15, read.SensorTempFileDivisionInterval);
				Assert.Equal(-9, read.TempCalibrationMinLim);
				Assert.True(read.IsMeasureLeakVolt);
				Assert.Equal("/tmp/results", read.AutoCalResultFileLocation);

				// Another station on the same port has its own file, still at the defaults.
				Assert.NotEqual(setting.LocalSettingFilePath, other.LocalSettingFilePath);
				Assert.False(other.IsLocalSettingFileExist);
				Assert.Equal(TempUnit.Celsius, other.TempUnit);
				Assert.Equal(SensorTempSaveMethod.Manual, other.SensorTempSaveMethod);
			}
			finally
			{
				File.Delete(setting.LocalSettingFilePath);
			}
		}

		[Fact]
		public void UnreadableValuesGiveDefaultsAndOnlyStoredValuesCountAsSet()
		{
			using (var folder = new TestFolder())
			{
				var setting = folder.Setting;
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

		[Fact]
		public void LocalDataMovesToTheStationFileAndTheOldFileIsRemoved()
		{
			var portSetting = ApplicationSettingReaderWriter.Create("COMMOVE" + TestFolder.NewStationId(), string.Empty);
			var id = TestFolder.NewStationId();
			var idSetting = ApplicationSettingReaderWriter.Create(portSetting.PortName, id);
			try
			{
				portSetting.RetryTimes = 4;
				portSetting.CopyTemplate("RetryTimes=7\r\n");
				Assert.Equal(4, portSetting.RetryTimes);

				// The steps LogicModel takes when the station's id arrives.
				portSetting.LoadLocalSettingData();
				idSetting.ForceSaveLocalSettingFile(portSetting.LocalsettingFileData);
				idSetting.Remove_OldApplicationSettingFile(portSetting.LocalSettingFilePath);

				Assert.False(portSetting.IsLocalSettingFileExist);
				Assert.Equal(4, ApplicationSettingReaderWriter.Create(portSetting.PortName, id).RetryTimes);
			}
			finally
			{
				File.Delete(idSetting.LocalSettingFilePath);
			}
		}

		[Fact]
		public void PortSetOnAStationFileIsTheNextStartsPort()
		{
			var common = ApplicationSettingReaderWriter.Create(string.Empty, string.Empty);
			var saved = common.IsLocalSettingFileExist ? common.LocalsettingFileData : null;
			try
			{
				using (var folder = new TestFolder())
				{
					folder.Setting.PortName = "COMNEXT";
					Assert.Equal("COMNEXT", ApplicationSettingReaderWriter.Create(string.Empty, string.Empty).PortName);
				}
			}
			finally
			{
				if (saved == null)
					File.Delete(common.LocalSettingFilePath);
				else
					common.ForceSaveLocalSettingFile(saved);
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
