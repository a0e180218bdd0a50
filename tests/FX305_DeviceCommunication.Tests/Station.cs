// Test helper: the library joined as its caller joins it (logger, serial link, FxCommunicator,
// MainProc running on a worker thread) against the FX305 stand-in on a virtual serial line.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FX305_DeviceCommunication.Example;
using FX305_DeviceCommunication.NotifyPropertyChanged;
using TestShared;

namespace FX305_DeviceCommunication.Tests
{
    /// <summary>
    /// The helper has the same shape as the other station helper. It differs in using StationStatus
    /// and no operation logger, and its Run takes the port-search flag from the caller.
    /// </summary>
    internal sealed class Station : IDisposable
    {
        /// <summary>
        /// The trace logger writes straight into this folder, and Dispose deletes it recursively.
        /// </summary>
        public readonly string LogFolder = Path.Combine(Path.GetTempPath(), "fx305-" + Guid.NewGuid().ToString("N"));
        public readonly VirtualLine Line;
        public readonly IDeviceCommunicationLogger Logger;
        public readonly DeviceCommunicator Device;
        public readonly FxCommunicator Fx;
        public readonly StationStatus Status = new StationStatus();
        public readonly SensorTemperatureNotifyPropertyChanged Temperatures = new SensorTemperatureNotifyPropertyChanged();
        public readonly ModifyResultNotifyPropertyChanged Modify = new ModifyResultNotifyPropertyChanged();
        public readonly SystemParameter System = new SystemParameter();
        public readonly ChannelParameter Channel = new ChannelParameter();
        public readonly MainProc Main;
        public readonly CancellationTokenSource Cancel = new CancellationTokenSource();
        /// <summary>
        /// The worker thread sets this when Main.Run throws. It stays null otherwise.
        /// </summary>
        public Exception Stopped;
        private Thread _worker;

        /// <summary>A copy of the stand-in's data file with texts replaced (text, replacement, ...), for another station state.</summary>
        public static string DataFileWith(params string[] replacements)
            => VirtualLine.DataFileWith("fx305", replacements);

        public Station(string dataFile = null)
        {
            // Line comes first because Device needs its Port.
            Line = new VirtualLine("fx305", dataFile);
            Logger = LoggerGetter.Get(LogFolder, SourceLevels.Verbose);
            Device = DeviceCommunicator.Create(Logger, Line.Port, 500);
            // Fx here takes only the device.
            Fx = new FxCommunicator(Device);
            Main = MainProc.Create(Fx, Logger, Temperatures, Status, Channel, System, new AutoCalibration(), Modify);
        }

        /// <summary>Runs MainProc on a worker thread until the condition holds (or the loop stops).</summary>
        public Station Run(Func<Station, bool> until, bool isPortSearch = false)
        {
            // The lambda captures isPortSearch, so whatever Main.Run writes through ref changes
            // the captured copy and not the caller's argument.
            _worker = new Thread(() =>
            {
                try
                {
                    Main.Run(Cancel, Cancel.Token, ref isPortSearch);
                }
                catch (Exception e)
                {
                    // The exception is stored instead of escaping the thread.
                    Stopped = e;
                }
            });
            _worker.Start();
            // Run returns once the condition holds, the worker ends, or 15 s pass.
            WaitFor(until);
            return this;
        }

        public bool WaitFor(Func<Station, bool> until, int seconds = 15)
        {
            // This polls every 50 ms for up to seconds * 20 tries, stopping early on success or on
            // worker exit. Run must have been called first.
            for (var i = 0; i < seconds * 20 && !until(this) && _worker.IsAlive; i++)
            {
                Thread.Sleep(50);
            }
            // The final check reflects the state at timeout or worker exit.
            return until(this);
        }

        /// <summary>
        /// The tests treat a NoError status as the point where the connect has finished its reads.
        /// </summary>
        public static bool Polled(Station x) => x.Status.LastErrorStatus == CodeDefinitions.ErrorStatus.NoError;

        public void Dispose()
        {
            // The loop is cancelled and joined before the device and line close. The folder is
            // deleted last.
            Cancel.Cancel();
            _worker?.Join();
            Device.Dispose();
            Line.Dispose();
            Directory.Delete(LogFolder, true);
        }
    }
}
