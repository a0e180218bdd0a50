// Test helper: the library joined as its caller joins it (loggers, serial link, FxCommunicator,
// MainProc running on a worker thread) against the FX973 stand-in on a virtual serial line.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FX973_DeviceCommunication.Example;
using FX973_DeviceCommunication.Interface;
using FX973_DeviceCommunication.NotifyPropertyChanged;
using TestShared;

namespace FX973_DeviceCommunication.Tests
{
    /// <summary>
    /// Owns the virtual line, both loggers, the serial communicator and the worker running
    /// MainProc. Tests read the public result objects while the worker fills them, and Dispose
    /// takes everything down.
    /// </summary>
    internal sealed class Station : IDisposable
    {
        /// <summary>
        /// The station's data file in the test output folder; FileAndLogTests reads its sections
        /// directly.
        /// </summary>
        public static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fx973.txt");
        /// <summary>
        /// Unique per instance, so stations never share log files. The trace log goes to a "trace"
        /// subfolder, and the operation log is written below the folder itself.
        /// </summary>
        public readonly string LogFolder = Path.Combine(Path.GetTempPath(), "fx973-" + Guid.NewGuid().ToString("N"));
        public readonly VirtualLine Line;
        public readonly IDeviceCommunicationLogger Logger;
        public readonly IOperationLogger OperationLogger;
        public readonly DeviceCommunicator Device;
        public readonly FxCommunicator Fx;
        public readonly OperationStatusResult Status = new OperationStatusResult();
        public readonly SensorTemperatureNotifyPropertyChanged Temperatures = new SensorTemperatureNotifyPropertyChanged();
        public readonly ModifyResultNotifyPropertyChanged Modify = new ModifyResultNotifyPropertyChanged();
        public readonly SystemParameter System = new SystemParameter();
        public readonly ChannelParameter Channel = new ChannelParameter();
        public readonly MainProc Main;
        public readonly CancellationTokenSource Cancel = new CancellationTokenSource();
        /// <summary>
        /// Set only when Main.Run throws on the worker; null means the loop returned or is still
        /// running.
        /// </summary>
        public Exception Stopped;
        private Thread _worker;

        /// <summary>A copy of the stand-in's data file with texts replaced (text, replacement, ...), for another station state.</summary>
        public static string DataFileWith(params string[] replacements)
            => VirtualLine.DataFileWith("fx973", replacements);

        /// <summary>The data file's line that starts with the text.</summary>
        public static string DataLine(string start) => File.ReadAllLines(DataFile).First(x => x.StartsWith(start));

        /// <summary>
        /// The line must exist first because Device and Fx open its Port. MainProc is then wired to
        /// the same result objects the tests assert on.
        /// </summary>
        public Station(string dataFile = null)
        {
            Line = new VirtualLine("fx973", dataFile);
            Logger = LoggerGetter.Get(Path.Combine(LogFolder, "trace"), SourceLevels.Verbose);
            OperationLogger = OperationLoggerGetter.Get(LogFolder, true);
            Device = DeviceCommunicator.Create(Logger, Line.Port, 500);
            Fx = new FxCommunicator(Device, Line.Port);
            Main = MainProc.Create(Fx, Logger, Temperatures, Status, Channel, System, new AutoCalibration(), Modify, OperationLogger);
        }

        /// <summary>Runs MainProc on a worker thread until the condition holds (or the loop stops).</summary>
        public Station Run(Func<Station, bool> until, bool isPortSearch = false)
        {
            // isPortSearch is captured by the closure and passed by ref, so Run's changes to it
            // stay inside the thread.
            _worker = new Thread(() =>
            {
                try
                {
                    Main.Run(Cancel, Cancel.Token, ref isPortSearch);
                }
                catch (Exception e)
                {
                    Stopped = e;
                }
            });
            // WaitFor must run after _worker is assigned and started, because it checks
            // _worker.IsAlive.
            _worker.Start();
            WaitFor(until);
            return this;
        }

        public bool WaitFor(Func<Station, bool> until, int seconds = 15)
        {
            // Checks every 50 ms, at most seconds × 20 times (300 checks, about 15 s, by default),
            // and stops early once the worker has ended. The final call gives the result, so a
            // loop that ends early on a dead worker can still report true.
            for (var i = 0; i < seconds * 20 && !until(this) && _worker.IsAlive; i++)
            {
                Thread.Sleep(50);
            }
            return until(this);
        }

        /// <summary>
        /// Matches every "FX973_Log*.log" file in any subfolder of LogFolder, since the operation
        /// log's exact file name is not fixed here.
        /// </summary>
        public string OperationLog => string.Concat(Directory.GetFiles(LogFolder, "FX973_Log*.log", SearchOption.AllDirectories)
            .Select(File.ReadAllText));

        /// <summary>
        /// The tests treat a filled channel 3 sensor 2 list as the sign that a full poll has
        /// finished.
        /// </summary>
        public static bool Polled(Station x) => x.Temperatures.Sensor2Channel3TemperatureList != null;

        /// <summary>The station's settings files as they are now, read through the adapter.</summary>
        public string StationFiles()
        {
            // Creates a new adapter on every call and returns the Chn text followed by the Sys
            // text.
            var adapter = FxCommunicatorAdapter.Create(Fx, Logger, OperationLogger);
            return adapter.GetFileAllText(CodeDefinitions.FileTypeCode.Chn) + adapter.GetFileAllText(CodeDefinitions.FileTypeCode.Sys);
        }

        /// <summary>
        /// The worker is cancelled and joined before Device and Line close, so MainProc stops using
        /// the port first. Join has no timeout, and _worker is null when Run was never called.
        /// </summary>
        public void Dispose()
        {
            Cancel.Cancel();
            _worker?.Join();
            Device.Dispose();
            Line.Dispose();
            Directory.Delete(LogFolder, true);
        }
    }
}
