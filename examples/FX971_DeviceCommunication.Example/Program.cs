// Reads the FX971's system and channel settings from the station on the given port, changes one
// of each, writes them back, reads them again, and converts them to parameter-file text and back.
using System;
using FX971_DeviceCommunication.CodeDefinitions;

namespace FX971_DeviceCommunication.Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var logger = new TraceLogger();
            // The using block disposes the device when Main leaves it, also when an exception is
            // thrown.
            using (var device = DeviceCommunicator.Create(logger, args[0], 2000))
            {
                var adapter = FxCommunicatorAdapter.Create(new FxCommunicator(device), logger);
                var system = new SystemParameter();
                var channel = new ChannelParameter();
                // Read first, because the channel read below takes system.TempUnit, which only
                // this call fills in.
                FileResultConverter.FileResultSystemParameterConver(adapter, system);
                // Also sets the unit on the object itself, so its ranges follow.
                channel.TempUnit = system.TempUnit;
                FileResultConverter.FileResultChannelParameterConver(adapter, channel, system.TempUnit);
                Print("read", system, channel);

                // For non-negative values this keeps the time within 1 to 29 and always changes
                // it: 5 becomes 6, 29 becomes 1, 0 becomes 1.
                system.SleepActiveTime = system.SleepActiveTime % 29 + 1;
                // Alternates between 380 and 350, so the read-back differs from the first read.
                channel.SettingTemp = channel.SettingTemp == 380 ? 350 : 380;
                FileResultConverter.PutSystemParameterFile(adapter, system);
                FileResultConverter.PutChannelParameterFile(adapter, channel);

                // Fresh objects, so what Print shows next comes only from the second read;
                // channelAgain takes the unit from the first read.
                var systemAgain = new SystemParameter();
                var channelAgain = new ChannelParameter { TempUnit = system.TempUnit };
                FileResultConverter.FileResultSystemParameterConver(adapter, systemAgain);
                FileResultConverter.FileResultChannelParameterConver(adapter, channelAgain, systemAgain.TempUnit);
                Print("read back", systemAgain, channelAgain);

                // Parameter-file text: the station's files as templates, rewritten from the objects.
                var systemText = FileResultConverter.WriteSystemParameterFile(systemAgain,
                    adapter.GetFileAllText(FileTypeCode.Sys).Substring(4), true);
                // Substring(4) drops the first four characters of each file's text before it
                // serves as the template. A text shorter than four characters throws
                // ArgumentOutOfRangeException.
                var channelText = FileResultConverter.WriteChannelParameterFile(channelAgain,
                    adapter.GetFileAllText(FileTypeCode.Chn).Substring(4));
                // Prints both texts back to back, system first.
                Console.Write(systemText + channelText);
                var systemFromText = new SystemParameter();
                var channelFromText = new ChannelParameter { TempUnit = system.TempUnit };
                // The system text is read first again, because the channel read takes
                // systemFromText.TempUnit from it.
                FileResultConverter.ReadSystemParameterFile(systemFromText, systemText, true);
                FileResultConverter.ReadChannelParameterFile(channelFromText, channelText, systemFromText.TempUnit);
                Print("from text", systemFromText, channelFromText);
            }
        }

        /// <summary>
        /// Prints one line per stage, with Password shown as it stands.
        /// </summary>
        private static void Print(string title, SystemParameter system, ChannelParameter channel)
        {
            Console.WriteLine($"{title}: SleepActiveTime={system.SleepActiveTime} SleepTemp={system.SleepTemp}{system.TempUnit} " +
                $"LowTempAlarm={system.LowTempAlarm} PasswordLock={system.PasswordLock} Password={system.Password} " +
                $"SettingTemp={channel.SettingTemp} TempOffset={channel.TempOffset} Preset1-5={channel.Preset1}," +
                $"{channel.Preset2},{channel.Preset3},{channel.Preset4},{channel.Preset5} OperatePreset={channel.OperatePreset}");
        }
    }
}
