// The caller that joins the tester's two libraries: 007 carries the bytes over the UART, 004 builds
// the command frames and parses what comes back.
using System;
using System.Threading;
using FG101B_CommandDataManager;
using FG101B_CommandDataManager.Commands;
using FG101B_CommandDataManager.Definitions;
using FG101B_CommandDataManager.Interface;
using UartCommunicator;
using UartCommunicator.Data;
using CommandTimeoutSettings = FG101B_CommandDataManager.Data.TimeoutSettings;
using UartTimeoutSettings = UartCommunicator.Data.TimeoutSettings;

namespace FG101B_CommandDataManager.Example
{
    internal static class Program
    {
        /// <summary>
        /// Takes exactly one argument, the serial port name. Any other count prints the usage line
        /// and returns 2; a full run returns 0.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: FG101B_CommandDataManager.Example.exe <port>");
                return 2;
            }
            // Both controllers get default timeout settings; the aliases above keep the two
            // TimeoutSettings types apart.
            var commands = new CommandDataController(new CommandTimeoutSettings());
            var uart = new UartCommunicatorController(new UartSettings { PortName = args[0] }, new UartTimeoutSettings());
            MonoSerialEvents.SerialEventPump.Attach(uart);
            // Received bytes go straight to the parser, and each parse result reaches Print
            // through ParseCompleted, independently of the Send calls below.
            uart.DataReceived += commands.ParseReceivedData;
            uart.ErrorOccurred += error => Console.WriteLine($"error: {error}");
            commands.ParseCompleted += Print;

            // Status and id are asked for first, and temperature mode is set before Start. While
            // the sequence runs, the mode is switched to leak voltage and then to tip-to-earth
            // resistance, and Stop comes last.
            Send(uart, commands, CommandType.Status, new CommandStatus());
            Send(uart, commands, CommandType.Id, new CommandId());
            Send(uart, commands, CommandType.ChangeMode, new CommandChangeMode { CalibrationMethod = CalibrationMethod.Auto, CalibrationMode = CalibrationMode.Temp });
            Send(uart, commands, CommandType.StartStop, new CommandStartStop { SequenceRequestType = SequenceRequestType.Start });
            // The pauses keep the program running so that the handlers can print whatever arrives
            // in the current mode.
            Thread.Sleep(1000);
            Send(uart, commands, CommandType.ChangeMode, new CommandChangeMode { CalibrationMethod = CalibrationMethod.MaxHold, CalibrationMode = CalibrationMode.LeakVolt });
            Thread.Sleep(700);
            Send(uart, commands, CommandType.ChangeMode, new CommandChangeMode { CalibrationMethod = CalibrationMethod.MaxHold, CalibrationMode = CalibrationMode.TipEarthRes });
            Thread.Sleep(700);
            Send(uart, commands, CommandType.StartStop, new CommandStartStop { SequenceRequestType = SequenceRequestType.Stop });
            uart.Close();
            return 0;
        }

        /// <summary>
        /// Wraps the payload in a CommandData, lets CreateSendData build the frame bytes and writes
        /// them. The 300 ms wait gives the reply time to arrive before the next command.
        /// </summary>
        private static void Send(UartCommunicatorController uart, CommandDataController commands, CommandType type, object payload)
        {
            Console.WriteLine($"send {type}");
            uart.Send(commands.CreateSendData(new CommandData { CommandType = type, Payload = payload }));
            Thread.Sleep(300);
        }

        private static void Print(ICommandData data)
        {
            // Case order matters: the specific reply and push interfaces are tried first,
            // CommandCommon catches any other parsed reply by its statuses, and a null or unknown
            // payload falls to default.
            switch (data.Payload)
            {
                case ICommandId id:
                    Console.WriteLine($"  Id reply {id.MainStatus}/{id.SubStatus}: id {id.Id}, version {id.Version}");
                    break;
                case ICommandMeasTemp temp:
                    Console.WriteLine($"  pushed temperature {temp.MeasureTemp}");
                    break;
                case ICommandLeakVolt leak:
                    Console.WriteLine($"  pushed leak voltage {leak.LeakVolt}");
                    break;
                case ICommandTipEarthRes res:
                    Console.WriteLine($"  pushed tip-to-earth resistance {res.TipEarthRes}");
                    break;
                case Commands.Common.CommandCommon command:
                    Console.WriteLine($"  {data.CommandType} reply {command.MainStatus}/{command.SubStatus}");
                    break;
                default:
                    Console.WriteLine($"  {data.CommandType}: nothing could be parsed");
                    break;
            }
        }
    }
}
