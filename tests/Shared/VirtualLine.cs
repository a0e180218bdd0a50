// Test helper: a virtual serial line (a socat pseudo-terminal pair) with the device stand-in
// (stubs/StationStandIn) started on one end; the code under test opens Port, the other end.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace TestShared
{
    public sealed class VirtualLine : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "vline-" + Guid.NewGuid().ToString("N"));
        private readonly string _model;
        private readonly string _dataFile;
        private Process _socat;
        private Process _standIn;

        public string Port => Path.Combine(_folder, "device");

        public VirtualLine(string model, string dataFile = null)
        {
            _model = model;
            _dataFile = dataFile;
            Directory.CreateDirectory(_folder);
            Connect();
        }

        /// <summary>Starts the line and the stand-in on the same device path (again after Disconnect).</summary>
        public void Connect()
        {
            var standInEnd = Path.Combine(_folder, "standin");
            _socat = Start("socat", $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={standInEnd}");
            for (var i = 0; i < 100 && !(File.Exists(Port) && File.Exists(standInEnd)); i++)
            {
                Thread.Sleep(50);
            }
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StationStandIn.exe");
            _standIn = Start("mono", $"\"{exe}\" {_model} {standInEnd}" + (_dataFile == null ? "" : $" \"{_dataFile}\""));
            // The stand-in prints one line once its end of the line is open.
            var started = _standIn.StandardOutput.ReadLine();
            if (started == null)
            {
                throw new InvalidOperationException("stand-in did not start: " + _standIn.StandardError.ReadToEnd());
            }
        }

        /// <summary>A copy of the model's stand-in data file with texts replaced (text, replacement, ...), for another device state.</summary>
        public static string DataFileWith(string model, params string[] replacements)
        {
            var path = Path.Combine(Path.GetTempPath(), model + "-" + Guid.NewGuid().ToString("N") + ".txt");
            var text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, model + ".txt"));
            for (var i = 0; i < replacements.Length; i += 2)
            {
                text = text.Replace(replacements[i], replacements[i + 1]);
            }
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Cuts the line, as a pulled cable would.</summary>
        public void Disconnect()
        {
            Stop(_standIn);
            Stop(_socat);
        }

        public void Dispose()
        {
            Disconnect();
            try
            {
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }

        private static Process Start(string file, string arguments)
        {
            return Process.Start(new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
        }

        private static void Stop(Process process)
        {
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(2000);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
