using System.Diagnostics;
using System.IO;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.NotifyPropertyChanged;
using FX305_SolderingStationApp.Models;
using TestShared;
using Xunit;

namespace FX305_SolderingStationApp.Tests
{
	public class PasswordChangeTests
	{
		/// <summary>
		/// The main window's password change sends a copy of the system parameters with the new
		/// password through SetSystemParameterCommand; the station keeps it and a new connection
		/// reads it back.
		/// </summary>
		[Fact]
		public void NewPasswordIsSentToTheStation()
		{
			using (var folder = new TestFolder())
			using (var line = new VirtualLine("fx305"))
			{
				folder.Setting.ConnectionTimeout = 500;
				var systemParameter = new SystemParameterModel();
				using (var runner = MainProcRunner.Create(LoggerGetter.Get(Path.Combine(folder.Path, "log"), SourceLevels.Off), folder.Setting,
					new SensorTemperatureNotifyPropertyChanged(), new StatusModel(), new ChannelParameterModel(), systemParameter,
					new AutoCalibrationModel(folder.Setting), new ModifyResultNotifyPropertyChanged()))
				{
					Assert.True(runner.Run(line.Port));
					Assert.False(systemParameter.IsPasswordSet);

					SystemParameterModel sendModel = systemParameter.Clone();
					sendModel.Password = "ABC";
					systemParameter.SetSystemParameterCommand.Execute(sendModel);

					Assert.True(runner.Run(line.Port));
					Assert.Equal("ABC", systemParameter.Password);
					Assert.True(systemParameter.IsPasswordSet);
				}
			}
		}
	}
}
