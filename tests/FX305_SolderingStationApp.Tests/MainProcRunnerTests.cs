using System.Diagnostics;
using System.IO;
using System.Threading;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.NotifyPropertyChanged;
using FX305_SolderingStationApp.Models;
using TestShared;
using Xunit;

namespace FX305_SolderingStationApp.Tests
{
	public class MainProcRunnerTests
	{
		private static MainProcRunner CreateRunner(TestFolder folder, StatusModel status, SensorTemperatureNotifyPropertyChanged temperatures,
			ChannelParameterModel channel = null)
		{
			return MainProcRunner.Create(LoggerGetter.Get(Path.Combine(folder.Path, "log"), SourceLevels.Off), folder.Setting,
				temperatures, status, channel ?? new ChannelParameterModel(), new SystemParameterModel(),
				new AutoCalibrationModel(folder.Setting), new ModifyResultNotifyPropertyChanged());
		}

		[Fact]
		public void RunSaysTheStationAnsweredAndLeavesItPolling()
		{
			using (var folder = new TestFolder())
			using (var line = new VirtualLine("fx305"))
			{
				var status = new StatusModel();
				var temperatures = new SensorTemperatureNotifyPropertyChanged();
				using (var runner = CreateRunner(folder, status, temperatures))
				{
					Assert.True(runner.Run(line.Port));
					Assert.Equal(line.Port, runner.ConnectedPortName);
					Assert.Equal("POT-01", status.Id);
					for (var i = 0; i < 50 && temperatures.TemperatureList == null; i++)
						Thread.Sleep(100);
					Assert.Equal(new[] { "0349C", "0350C", "0352C", "0351C" }, temperatures.TemperatureList);
				}
			}
		}

		/// <summary>
		/// A preset button sends the channel settings with that preset running at its temperature;
		/// a new connection reads them back.
		/// </summary>
		[Fact]
		public void PresetButtonRunsThePresetOnTheStation()
		{
			using (var folder = new TestFolder())
			using (var line = new VirtualLine("fx305"))
			{
				var channel = new ChannelParameterModel();
				using (var runner = CreateRunner(folder, new StatusModel(), new SensorTemperatureNotifyPropertyChanged(), channel))
				{
					Assert.True(runner.Run(line.Port));
					Assert.Equal(0, channel.OperatePreset);

					channel.SelectPresetCommand.Execute("2");
					Assert.True(runner.Run(line.Port));
					Assert.Equal(0, channel.OperatePreset);

					channel.CanSelectPresetButton = true;
					channel.SelectPresetCommand.Execute("2");
					Assert.True(runner.Run(line.Port));
					Assert.Equal(2, channel.OperatePreset);
					Assert.Equal(330, channel.SettingTemp);
				}
			}
		}

		[Fact]
		public void RunSaysNoWhenThePortIsMissingOrAnotherStationAnswers()
		{
			using (var folder = new TestFolder())
			using (var line = new VirtualLine("fr850"))
			{
				var status = new StatusModel();
				using (var runner = CreateRunner(folder, status, new SensorTemperatureNotifyPropertyChanged()))
				{
					Assert.False(runner.Run(Path.Combine(folder.Path, "missing")));
					Assert.False(runner.Run(line.Port));
					Assert.Null(status.Id);
					Assert.Equal(string.Empty, runner.ConnectedPortName);
				}
			}
		}
	}
}
