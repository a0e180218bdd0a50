// Test helper: the library joined as its caller joins it (loggers, serial link, FxCommunicator,
// MainProc running on a worker thread) against the FR850 stand-in on a virtual serial line.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FR850_DeviceCommunication.Example;
using FR850_DeviceCommunication.Interface;
using FR850_DeviceCommunication.NotifyPropertyChanged;
using TestShared;

namespace FR850_DeviceCommunication.Tests
{
    internal sealed class Station : IDisposable
    {
        /// <summary>
        /// This is the data file placed beside the test binaries. FileAndLogTests cuts its "[name]"
        /// sections out of it.
        /// </summary>
        public static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fr850.txt");
        /// <summary>
        /// Each instance gets a unique folder, and Dispose deletes it recursively.
        /// </summary>
        public readonly string LogFolder = Path.Combine(Path.GetTempPath(), "fr850-" + Guid.NewGuid().ToString("N"));
        public readonly VirtualLine Line;
        public readonly IDeviceCommunicationLogger Logger;
        public readonly IOperationLogger OperationLogger;
        public readonly DeviceCommunicator Device;
        public readonly FxCommunicator Fx;
        public readonly OperationStatusNotifyPropertyChanged Status = new OperationStatusNotifyPropertyChanged();
        public readonly SensorTemperatureNotifyPropertyChanged Temperatures = new SensorTemperatureNotifyPropertyChanged();
        public readonly ModifyResultNotifyPropertyChanged Modify = new ModifyResultNotifyPropertyChanged();
        public readonly SystemParameter System = new SystemParameter();
        public readonly ChannelParameter Channel = new ChannelParameter();
        public readonly MainProc Main;
        public readonly CancellationTokenSource Cancel = new CancellationTokenSource();
        /// <summary>
        /// The worker thread sets this when Main.Run throws. It stays null if the loop returns or
        /// is still running.
        /// </summary>
        public Exception Stopped;
        private Thread _worker;

        /// <summary>A copy of the stand-in's data file with texts replaced (text, replacement, ...), for another station state.</summary>
        public static string DataFileWith(params string[] replacements)
            => VirtualLine.DataFileWith("fr850", replacements);

        public Station(string dataFile = null)
        {
            // The line is created first because its Port is handed to the operation logger, the
            // device and Fx. A null dataFile is passed on to VirtualLine as it is.
            Line = new VirtualLine("fr850", dataFile);
            // Trace entries go to a "trace" subfolder at Verbose, apart from the operation log
            // files in LogFolder.
            Logger = LoggerGetter.Get(Path.Combine(LogFolder, "trace"), SourceLevels.Verbose);
            OperationLogger = OperationLoggerGetter.Get(LogFolder, Line.Port, true);
            Device = DeviceCommunicator.Create(Logger, Line.Port, 500);
            Fx = new FxCommunicator(Device, Line.Port);
            // MainProc gets the same notify and parameter objects the tests read, so the tests see
            // whatever the loop stores in them.
            Main = MainProc.Create(Fx, Logger, Temperatures, Status, Channel, System, new AutoCalibration(), Modify, OperationLogger);
        }

        /// <summary>Runs MainProc on a worker thread until the condition holds (or the loop stops).</summary>
        public Station Run(Func<Station, bool> until)
        {
            // The loop runs on its own thread, so the test thread stays free to poll, send
            // commands and call Dispose.
            _worker = new Thread(() =>
            {
                try
                {
                    var isPortSearch = false;
                    // Port search stays off, and Run gets the flag by ref, so it needs a variable.
                    Main.Run(Cancel, Cancel.Token, ref isPortSearch);
                }
                catch (Exception e)
                {
                    // The exception is stored instead of escaping, because an unhandled exception
                    // on this thread would end the test process.
                    Stopped = e;
                }
            });
            _worker.Start();
            // Run returns whether or not the condition was met. Each test checks the state itself.
            WaitFor(until);
            return this;
        }

        public bool WaitFor(Func<Station, bool> until, int seconds = 15)
        {
            // This polls every 50 ms for up to seconds * 20 tries, so the default of 15 gives 300
            // tries. It stops early once the condition holds or the worker has exited. Run must
            // have been called first, because _worker is read here.
            for (var i = 0; i < seconds * 20 && !until(this) && _worker.IsAlive; i++)
            {
                Thread.Sleep(50);
            }
            // The condition is tested once more, so the result reflects the state after a timeout
            // or after the worker has ended.
            return until(this);
        }

        /// <summary>
        /// Every matching log file is read again on each access, so repeated reads inside WaitFor
        /// see new lines.
        /// </summary>
        public string OperationLog => string.Concat(Directory.GetFiles(LogFolder, "FR850_Log*.log", SearchOption.AllDirectories)
            .Select(File.ReadAllText));

        /// <summary>
        /// This is true once the loop has stored both the temperature list and the grip id.
        /// </summary>
        public static bool Polled(Station x) => x.Temperatures.TemperatureList != null && x.Modify.GripId != null;

        public void Dispose()
        {
            // Cancel comes first, and Join waits for the loop to end before the device and line
            // close. The log folder is deleted last.
            Cancel.Cancel();
            _worker?.Join();
            Device.Dispose();
            Line.Dispose();
            Directory.Delete(LogFolder, true);
        }
    }
}
