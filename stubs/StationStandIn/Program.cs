// Stand-in for the devices on the serial line (the soldering stations and the FG101B tester):
// it opens the other end of a virtual serial line and answers the frame protocol from a plain
// data file, storing what is written to it. It is not the device's firmware.
using System;
using System.IO;
using System.IO.Ports;

namespace StationStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: StationStandIn.exe <fg101b|fr850|fx973|fx971|fx305> <port> [data file]");
                return 2;
            }
            var model = args[0].ToLowerInvariant();
            var dataFile = args.Length > 2
                ? args[2]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, model + ".txt");
            var port = new SerialPort(args[1], 115200, Parity.None, 8, StopBits.One);
            port.Open();
            var line = new FrameLine(port);
            Console.WriteLine($"{model} stand-in on {args[1]} from {dataFile}");
            if (model == "fg101b")
            {
                new TesterModel(line, File.ReadAllLines(dataFile)).Run();
            }
            else
            {
                new StationModel(line, File.ReadAllLines(dataFile)).Run();
            }
            return 0;
        }
    }
}
