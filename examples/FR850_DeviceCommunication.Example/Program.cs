// The FR850 library's caller: composes the loggers, the serial link and MainProc, polls the
// station on a worker thread, prints what it read, sets the station id, selects a preset, changes
// one channel and one system setting through MainProc, converts the settings to parameter-file
// text and back, shows the writes read back from the station, and stops.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Interface;
using FR850_DeviceCommunication.NotifyPropertyChanged;

namespace FR850_DeviceCommunication.Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // The port name is the only argument and is also passed to the operation logger.
            var port = args[0];
            var logFolder = Path.Combine(Path.GetTempPath(), "fr850-example");
            var logger = LoggerGetter.Get(Path.Combine(logFolder, "trace"), SourceLevels.Verbose);
            var operationLogger = OperationLoggerGetter.Get(logFolder, port, true);
            var device = DeviceCommunicator.Create(logger, port, 2000);
            var fx = new FxCommunicator(device, port);
            var status = new OperationStatusNotifyPropertyChanged();
            var temperatures = new SensorTemperatureNotifyPropertyChanged();
            var modify = new ModifyResultNotifyPropertyChanged();
            var system = new SystemParameter();
            var channel = new ChannelParameter();
            // MainProc gets the notify objects and parameter objects it fills in, and this thread
            // reads the same instances below.
            var main = MainProc.Create(fx, logger, temperatures, status, channel, system,
                new AutoCalibration(), modify, operationLogger);

            var tokenSource = new CancellationTokenSource();
            // Run gets both the source and its token; a ref parameter needs a variable, hence the
            // local isPortSearch.
            var worker = new Thread(() =>
            {
                var isPortSearch = false;
                main.Run(tokenSource, tokenSource.Token, ref isPortSearch);
            });
            worker.Start();
            // Waits at most 100 × 100 ms = 10 s for the worker to fill both the temperature list
            // and the grip id, then goes on with whatever has arrived.
            for (var i = 0; i < 100 && (temperatures.TemperatureList == null || modify.GripId == null); i++)
            {
                Thread.Sleep(100);
            }
            Console.WriteLine($"status {status.OperationStatus}, channel {status.ChannelOperationStatus}, " +
                $"id {status.Id}, version {status.StationVersionInfo}, grip {modify.GripId}, error {status.LastErrorStatus}");
            // A list that is still null after the wait prints as nothing.
            Console.WriteLine("temperatures " + string.Join(" ", temperatures.TemperatureList ?? new System.Collections.Generic.List<string>()));
            Console.WriteLine($"settings: SettingTemp {channel.SettingTemp}{system.TempUnit}, Flow {channel.Flow}, " +
                $"AutoShutOffActiveTime {system.AutoShutOffActiveTime}, buzzer {system.IsOperateStatusTransitBuzzerEnabled}");

            status.SetIndividualId("BENCH-" + DateTime.Now.ToString("HHmmss"));
            // Shows both the notify object's Id and a fresh read from the station, made directly
            // on fx from this thread.
            Console.WriteLine($"id written, read back: {status.Id} (station: {fx.GetId().IndividualId})");
            channel.SetPreset("3");
            Console.WriteLine($"preset 3 selected, station preset: {fx.GetOperationPreset().OperationPresetNumber}");

            // Toggles the value so each run writes a change: 380 becomes 360 and any other value
            // becomes 380. AutoShutOffActiveTime switches between 45 and 40 the same way.
            channel.SettingTemp = channel.SettingTemp == 380 ? 360 : 380;
            channel.SetChannelParameter(channel);
            system.AutoShutOffActiveTime = system.AutoShutOffActiveTime == 45 ? 40 : 45;
            system.SetSystemParameter(system);
            // The adapter reads the whole channel and system files. They are joined and split on
            // CRLF, and only the lines for the two changed keys are printed.
            var adapter = FxCommunicatorAdapter.Create(fx, logger, operationLogger);
            var stationLines = (adapter.GetFileAllText(FileTypeCode.Chn) + adapter.GetFileAllText(FileTypeCode.Sys))
                .Split(new[] { "\r\n" }, StringSplitOptions.None);
            Console.WriteLine("written, station files now: " + string.Join(", ",
                stationLines.Where(x => x.StartsWith("SettingTemp=") || x.StartsWith("AutoShutOffActiveTime="))));

            // Round trip: a template of "Name=0" lines is filled from the live settings and then
            // parsed into fresh objects, so the printed values come only from the text.
            var channelText = channel.WriteParameterFile(channel, Keys.Template(channel.OutPutParameter));
            var systemText = system.WriteParameterFile(system, Keys.Template(system.OutPutParameter));
            var channelFromText = new ChannelParameter();
            var systemFromText = new SystemParameter();
            channel.ReadParameterFile(channelFromText, channelText);
            system.ReadParameterFile(systemFromText, systemText);
            Console.WriteLine($"parameter-file text: {channelText.Length + systemText.Length} characters, " +
                $"{channelText.Substring(0, channelText.IndexOf("\r\n"))} ...; read from text: " +
                $"SettingTemp {channelFromText.SettingTemp}, Preset3Temp {channelFromText.Preset3Temp}, " +
                $"AutoShutOffActiveTime {systemFromText.AutoShutOffActiveTime}");

            tokenSource.Cancel();
            // Join waits for Run to return before the device is disposed, so the worker is no
            // longer using the port.
            worker.Join();
            device.Dispose();
            Console.WriteLine("stopped; operation log and trace log in " + logFolder);
        }
    }
}
