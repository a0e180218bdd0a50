using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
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

		private static void WaitFor(Func<bool> condition)
		{
			for (var i = 0; i < 100 && !condition(); i++)
				Thread.Sleep(100);
			Assert.True(condition());
		}

		/// <summary>
		/// Run connects and leaves the station polling. A cut line ends the polling with PortError
		/// (which starts the program's port search again); once the line is back, the search's Run
		/// on the saved port finds the station and it is polled again.
		/// </summary>
		[Fact]
		public void RunLeavesTheStationPollingAndFindsItAgainWhenTheLineComesBack()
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
					WaitFor(() => status.LastErrorStatus == ErrorStatus.NoError);

					line.Disconnect();
					WaitFor(() => status.LastErrorStatus == ErrorStatus.PortError);

					// NoError is set only at the end of a whole poll cycle.
					line.Connect();
					Assert.True(runner.Run(line.Port));
					Assert.Equal(line.Port, runner.ConnectedPortName);
					WaitFor(() => status.LastErrorStatus == ErrorStatus.NoError);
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
