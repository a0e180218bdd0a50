// The FX305 library's caller: composes the logger, the serial link and MainProc, polls the station
// on a worker thread, prints what it read, sets the station id, changes one system and one channel
// setting through MainProc and reads them back from the station, converts the settings to
// parameter-file text and back, and stops.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FX305_DeviceCommunication.NotifyPropertyChanged;

namespace FX305_DeviceCommunication.Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // The serial port name is the only argument; without it, args[0] throws
            // IndexOutOfRangeException.
            var port = args[0];
            var logFolder = Path.Combine(Path.GetTempPath(), "fx305-example");
            // The log goes to a fixed folder under the user's temp path, the same on every run;
            // the closing message prints it.
            var logger = LoggerGetter.Get(logFolder, SourceLevels.Verbose);
            var device = DeviceCommunicator.Create(logger, port, 2000);
            var status = new StationStatus();
            var temperatures = new SensorTemperatureNotifyPropertyChanged();
            var modify = new ModifyResultNotifyPropertyChanged();
            var system = new SystemParameter();
            var channel = new ChannelParameter();
            // Main gets every result only through these instances, which it shares with the worker
            // thread started below.
            var main = MainProc.Create(new FxCommunicator(device), logger, temperatures, status, channel,
                system, new AutoCalibration(), modify);

            var tokenSource = new CancellationTokenSource();
            // The lambda captures this variable, so the ref passed to Run refers to it and any
            // change Run makes is visible here in Main.
            var isPortSearch = true;
            var worker = new Thread(() => main.Run(tokenSource, tokenSource.Token, ref isPortSearch));
            worker.Start();
            // Waits at most 100 × 100 ms = 10 s for the first display temperature. After that it
            // goes on regardless, and the lines below may print default values.
            for (var i = 0; i < 100 && temperatures.DisplayTemperature == null; i++)
            {
                Thread.Sleep(100);
            }
            // Copies the unit so the channel's ranges (IsF) follow the system's unit;
            // channelFromText below is given the same unit.
            channel.TempUnit = system.TempUnit;
            Console.WriteLine($"port {main.ConnectedPortName}: status {status.OperationStatus}, error {status.LastErrorStatus}, " +
                $"id {status.Id}, version {status.StationVersionInfo}, heater time {status.HeaterOperationTime} h");
            Console.WriteLine($"temperatures {string.Join(" ", temperatures.TemperatureList)}, display {temperatures.DisplayTemperature}, " +
                $"setting {status.SettingTemperature} {status.TempUnit}, update interval {modify.TemperatureUpdateInterval} s");
            Console.WriteLine($"system: {system.SolderTypeParam}, pot {system.SolderPotSizeParam}, life timer {system.IsLifeTimerEnabled} " +
                $"{system.LifeTimerTime} h, shut-off {system.IsShutOffTimerEnabled} {system.ShutOffTimerTime} min, lock {system.PasswordLock}");
            Console.WriteLine($"channel: offset {channel.TempOffset}, presets {channel.Preset1} {channel.Preset2} {channel.Preset3} " +
                $"{channel.Preset4} {channel.Preset5}, operating preset {channel.OperatePreset}");

            // For example "BENCH-142530" at 14:25:30 local time. The delegate must already be set,
            // or this throws NullReferenceException.
            status.SetIndividualId("BENCH-" + DateTime.Now.ToString("HHmmss"));
            Console.WriteLine($"id written, read back: {status.Id}");

            // Picks a value different from the current one: "180" becomes "240", and anything else
            // (null included) becomes "180". Likewise a SettingTemp of 380 becomes 360, and any
            // other becomes 380.
            var shutOff = system.ShutOffTimerTime == "180" ? "240" : "180";
            var setting = channel.SettingTemp == 380 ? 360 : 380;
            // Cleared before the writes, so the values printed at the read-back can only have been
            // put into these objects after the Set calls. If nothing writes them, the line prints
            // "0" and 0.
            system.ShutOffTimerTime = "0";
            channel.SettingTemp = 0;
            // The object handed over copies only the listed properties and forces the shut-off
            // timer on. IsReadyAlarmEnabled, the three partial-lock flags and IsPasswordSet stay
            // false in it.
            system.SetSystemParameter(new SystemParameter { SolderTypeParam = system.SolderTypeParam,
                SolderPotSizeParam = system.SolderPotSizeParam, IsLifeTimerEnabled = system.IsLifeTimerEnabled,
                LifeTimerTime = system.LifeTimerTime, IsShutOffTimerEnabled = true, ShutOffTimerTime = shutOff,
                PasswordLock = system.PasswordLock, Password = system.Password, TempUnit = system.TempUnit });
            // Every channel setting is copied except SettingTemp, which takes the new value.
            channel.SetChannelParameter(new ChannelParameter { SettingTemp = setting, TempOffset = channel.TempOffset,
                Preset1 = channel.Preset1, Preset2 = channel.Preset2, Preset3 = channel.Preset3, Preset4 = channel.Preset4,
                Preset5 = channel.Preset5, OperatePreset = channel.OperatePreset, IsPreset1Enabled = channel.IsPreset1Enabled,
                IsPreset2Enabled = channel.IsPreset2Enabled, IsPreset3Enabled = channel.IsPreset3Enabled,
                IsPreset4Enabled = channel.IsPreset4Enabled, IsPreset5Enabled = channel.IsPreset5Enabled, TempUnit = channel.TempUnit });
            Console.WriteLine($"written shut-off {shutOff} min and setting {setting}, read back from the station: " +
                $"shut-off {system.ShutOffTimerTime} min, setting {channel.SettingTemp}");

            // Builds one template with the system labels followed by the channel labels. The
            // system delegate fills it, and its result goes to the channel delegate, so text holds
            // both sets.
            var text = channel.WriteParameterSaveFile(channel,
                system.WriteParameterSaveFile(system, Template.Of(system.OutPutParameter, channel.OutPutParameter)));
            var systemFromText = new SystemParameter();
            var channelFromText = new ChannelParameter { TempUnit = system.TempUnit };
            // Both reads parse the same combined text into fresh objects, so their values come
            // only from the text.
            system.ReadParameterFile(systemFromText, text);
            channel.ReadParameterFile(channelFromText, text);
            // The first line is cut at the first CRLF. If text has none, IndexOf returns -1 and
            // Substring throws ArgumentOutOfRangeException.
            Console.WriteLine($"parameter-file text ({text.Length} characters, first line {text.Substring(0, text.IndexOf("\r\n"))}); " +
                $"read from text: {systemFromText.SolderTypeParam}, shut-off {systemFromText.ShutOffTimerTime} min, " +
                $"setting {channelFromText.SettingTemp}, preset 5 {channelFromText.Preset5}");

            // Cancel signals the token given to Run, and Join waits until Run has returned, so the
            // device is disposed only after the worker has finished.
            tokenSource.Cancel();
            worker.Join();
            device.Dispose();
            Console.WriteLine("stopped; trace log in " + logFolder);
        }
    }
}
