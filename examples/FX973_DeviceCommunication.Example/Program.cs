// The FX973 library's caller: composes the loggers, the serial link and MainProc, polls the
// station on a worker thread, prints what it read for the three channels, sets the station id,
// selects a preset, switches a channel, changes a set temperature and a system setting through
// MainProc, converts the settings to parameter-file text and back, shows the writes read back
// from the station, and stops.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Interface;
using FX973_DeviceCommunication.NotifyPropertyChanged;

namespace FX973_DeviceCommunication.Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // The port name is required; without it, args[0] throws IndexOutOfRangeException.
            var port = args[0];
            var logFolder = Path.Combine(Path.GetTempPath(), "fx973-example");
            // The trace log goes to a "trace" subfolder and the operation log to the folder
            // itself, both under the temp path.
            var logger = LoggerGetter.Get(Path.Combine(logFolder, "trace"), SourceLevels.Verbose);
            var operationLogger = OperationLoggerGetter.Get(logFolder, true);
            var device = DeviceCommunicator.Create(logger, port, 2000);
            // Kept in fx because the checks below also query the station directly, bypassing the
            // objects MainProc updates.
            var fx = new FxCommunicator(device, port);
            var status = new OperationStatusResult();
            var temperatures = new SensorTemperatureNotifyPropertyChanged();
            var system = new SystemParameter();
            var channel = new ChannelParameter();
            var main = MainProc.Create(fx, logger, temperatures, status, channel, system,
                new AutoCalibration(), new ModifyResultNotifyPropertyChanged(), operationLogger);

            var tokenSource = new CancellationTokenSource();
            var worker = new Thread(() =>
            {
                // Local to the thread, so nothing outside Run sees what it does with this value,
                // unlike a variable captured from Main; it starts false.
                var isPortSearch = false;
                main.Run(tokenSource, tokenSource.Token, ref isPortSearch);
            });
            worker.Start();
            // Waits at most 10 s (100 × 100 ms) for the last sensor list to appear, then goes on
            // regardless, possibly with null lists, which Join prints as "-".
            for (var i = 0; i < 100 && temperatures.Sensor2Channel3TemperatureList == null; i++)
            {
                Thread.Sleep(100);
            }
            Console.WriteLine($"status {status.OperationStatus}, vacuum {status.VaccumLevel}, id {status.Id}, " +
                $"version {status.StationVersionInfo}, active channels {system.ActiveChannel}, error {status.LastErrorStatus}");
            // Two lists per channel, sensor 1 then sensor 2, so channel i+1 uses indexes 2i and
            // 2i+1. For example, i = 1 reads Channel2TemperatureList and
            // Sensor2Channel2TemperatureList.
            var sensors = new[]
            {
                temperatures.TemperatureList, temperatures.Sensor2TempList, temperatures.Channel2TemperatureList,
                temperatures.Sensor2Channel2TemperatureList, temperatures.Channel3TemperatureList, temperatures.Sensor2Channel3TemperatureList,
            };
            // The anonymous objects copy the values now, so later changes made by the worker do
            // not show in these rows.
            var rows = new[]
            {
                new { Status = status.Channel1OperationStatus, Grip = status.Channel1GripId, Interval = status.Channel1TemperatureUpdateInterval, Error = status.Channel1ErrorStatus, Set = channel.Channel1SettingTemp },
                new { Status = status.Channel2OperationStatus, Grip = status.Channel2GripId, Interval = status.Channel2TemperatureUpdateInterval, Error = status.Channel2ErrorStatus, Set = channel.Channel2SettingTemp },
                new { Status = status.Channel3OperationStatus, Grip = status.Channel3GripId, Interval = status.Channel3TemperatureUpdateInterval, Error = status.Channel3ErrorStatus, Set = channel.Channel3SettingTemp },
            };
            for (var i = 0; i < 3; i++)
            {
                Console.WriteLine($"channel {i + 1}: {rows[i].Status}, grip {rows[i].Grip} every {rows[i].Interval}, error {rows[i].Error}, " +
                    $"set {rows[i].Set}{system.TempUnit}, sensor 1 {Join(sensors[2 * i])}, sensor 2 {Join(sensors[2 * i + 1])}");
            }

            // For example "BENCH-093015". The second value is read from the station through fx,
            // not from status.
            status.SetIndividualId("BENCH-" + DateTime.Now.ToString("HHmmss"));
            Console.WriteLine($"id written, read back: {status.Id} (station: {fx.GetId().IndividualId})");
            // Selects preset 3 on channel "02", then reads the station's operating preset for "02"
            // to compare.
            channel.SetPreset("02", "3");
            Console.WriteLine($"channel 2 preset 3 selected, station preset: {fx.GetOperationPreset("02").OperationPresetNumber}");

            // The switch value is flipped in the object first, because SetChannelSwitch receives
            // the object and the channel to act on.
            channel.Channel3Sw = !channel.Channel3Sw;
            channel.SetChannelSwitch(channel, ChannelStatus.CH3);
            // Alternates between 390 and 370. The flag marks channel 2's set temperature as
            // changed before SetSettingTemp is called.
            channel.Channel2SettingTemp = channel.Channel2SettingTemp == 390 ? 370 : 390;
            channel.CH2_SetTemp_Changed = true;
            channel.SetSettingTemp(channel);
            // Alternates between 45 and 40, both inside the 30 to 60 range; the object itself is
            // passed, not a copy.
            system.AutoShutOffActiveTime = system.AutoShutOffActiveTime == 45 ? 40 : 45;
            system.SetSystemParameter(system);
            // A separate adapter over the same fx, used here only to fetch the station's files.
            var adapter = FxCommunicatorAdapter.Create(fx, logger, operationLogger);
            // The channel file comes before the system file; the text is split into lines on CRLF,
            // keeping empty entries.
            var stationLines = (adapter.GetFileAllText(FileTypeCode.Chn) + adapter.GetFileAllText(FileTypeCode.Sys))
                .Split(new[] { "\r\n" }, StringSplitOptions.None);
            // Each prefix ends in "=", so only that exact key matches, not a longer key that
            // begins with the same name.
            Console.WriteLine("written, station files now: " + string.Join(", ", stationLines.Where(x =>
                x.StartsWith("Channel3Sw=") || x.StartsWith("Channel2SettingTemp=") || x.StartsWith("AutoShutOffActiveTime="))));
            // Waits 1.5 s so that whatever the worker thread writes into the shared objects in
            // that time shows in the read-back.
            Thread.Sleep(1500);
            Console.WriteLine($"read back: Channel3Sw {channel.Channel3Sw} (channel 3 {status.Channel3OperationStatus}), " +
                $"Channel2SettingTemp {channel.Channel2SettingTemp}, AutoShutOffActiveTime {system.AutoShutOffActiveTime}");

            // The templates come from OutPutParameter and list each setting with 0; the delegates
            // fill them from the live objects.
            var channelText = channel.WriteParameterFile(channel, Keys.Template(channel.OutPutParameter));
            var systemText = system.WriteParameterFile(system, Keys.Template(system.OutPutParameter));
            // channelFromText keeps its default TempUnit, unlike the objects in the FX305 example,
            // which are given the system's unit.
            var channelFromText = new ChannelParameter();
            var systemFromText = new SystemParameter();
            channel.ReadParameterFile(channelFromText, channelText);
            system.ReadParameterFile(systemFromText, systemText);
            Console.WriteLine($"parameter-file text: {channelText.Length + systemText.Length} characters; read from text: " +
                $"Channel2SettingTemp {channelFromText.Channel2SettingTemp}, Channel3Sw {channelFromText.Channel3Sw}, " +
                $"Channel1Preset3 {channelFromText.Channel1Preset3}, AutoShutOffActiveTime {systemFromText.AutoShutOffActiveTime}");

            // Cancel signals the token given to Run, and Join waits for Run to return, so the
            // device is disposed after the worker is done.
            tokenSource.Cancel();
            worker.Join();
            device.Dispose();
            Console.WriteLine("stopped; operation log and trace log in " + logFolder);
        }

        private static string Join(List<string> readings)
        {
            // A list not yet filled in prints as "-".
            return readings == null ? "-" : string.Join(" ", readings);
        }
    }
}
