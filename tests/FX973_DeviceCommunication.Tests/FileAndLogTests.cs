// The jobs that need no station: parameter-file text both ways, the operation log and the trace log.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Example;
using FX973_DeviceCommunication.Interface;
using Xunit;

namespace FX973_DeviceCommunication.Tests
{
    /// <summary>
    /// Tests that need no station or serial line: they convert parameter-file text and write log
    /// files under a temporary folder.
    /// </summary>
    public class FileAndLogTests
    {
        /// <summary>
        /// Static, so the folder is made once per test run; the GUID keeps separate runs apart, and
        /// each log test writes to its own subfolder.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "fx973-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Used where the conversions need an operation logger but the test never reads its output;
        /// it is created with false, where the operation-log test passes true.
        /// </summary>
        private static readonly IOperationLogger NoLog = OperationLoggerGetter.Get(Folder, false);

        /// <summary>
        /// Returns the lines between "[name]" and the next "[end]" in the station's data file,
        /// joined with CRLF and with no CRLF after the last line; if the header is missing,
        /// SkipWhile consumes every line and the result is empty.
        /// </summary>
        private static string StationFile(string name)
        {
            var lines = File.ReadAllLines(Station.DataFile).SkipWhile(x => x != "[" + name + "]").Skip(1).TakeWhile(x => x != "[end]");
            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// Joins every file under the folder and its subfolders that matches the pattern.
        /// FileShare.ReadWrite lets it open files that a logger may still hold open for writing.
        /// </summary>
        private static string ReadAll(string folder, string pattern)
        {
            return string.Concat(Directory.GetFiles(folder, pattern, SearchOption.AllDirectories).Select(x =>
            {
                using (var reader = new StreamReader(new FileStream(x, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    return reader.ReadToEnd();
                }
            }));
        }

        [Fact]
        public void ParameterFileText_BothWays()
        {
            // Starts from the station's own Chn and Sys sections, so any value not changed below
            // keeps the data file's value through the write and the read back.
            var channel = new ChannelParameter();
            var system = new SystemParameter();
            FileResultConverter.ReadChannelParameterFile(channel, StationFile("Chn"), TempUnit.C, NoLog, OperationLogSenderCode.PC, false);
            FileResultConverter.ReadSystemParameterFile(system, StationFile("Sys"), true, NoLog, OperationLogSenderCode.PC, false);
            channel.Channel2TempOffset = -5;
            channel.Channel3Sw = false;
            system.PasswordLock = LockStatus.Partial;
            system.Password = "ABC";
            system.ActiveChannel = "06";
            // Each writer gets the parameter object and a template built from its OutPutParameter.
            var channelText = FileResultConverter.WriteChannelParameterFile(channel, Keys.Template(channel.OutPutParameter));
            var systemText = FileResultConverter.WriteSystemParameterFile(system, Keys.Template(system.OutPutParameter), true);
            // Of the active channel bits the lowest is written.
            foreach (var line in new[] { "Channel1SettingTemp=0350C", "Channel2TempOffset=-005C", "Channel3Sw=OFF", "Channel3SleepTemp=0200C",
                "PasswordLock=Partial", "Password=ABC", "OffsetLockOnPartialLock=Lock", "ActiveChannel=Ch2", "VacuumMode=NORMAL" })
            {
                // The CRLF is appended so each value must end where the line ends; -5 is written
                // as "-005C" and the file's 350 as "0350C".
                Assert.Contains(line + "\r\n", channelText + systemText);
            }

            // Fresh objects, so every value checked comes from the written text: 410, 10 and 100
            // come from the file, while -5, false, Partial and "ABC" are the edits above.
            var channelBack = new ChannelParameter();
            var systemBack = new SystemParameter();
            FileResultConverter.ReadChannelParameterFile(channelBack, channelText, TempUnit.C, NoLog, OperationLogSenderCode.PC, false);
            FileResultConverter.ReadSystemParameterFile(systemBack, systemText, true, NoLog, OperationLogSenderCode.PC, false);
            Assert.Equal((410, -5, false, 10, LockStatus.Partial, "ABC", 100),
                (channelBack.Channel3SettingTemp, channelBack.Channel2TempOffset, channelBack.Channel3Sw, channelBack.Channel1SleepActiveTime,
                 systemBack.PasswordLock, systemBack.Password, systemBack.LowTempAlarm));
            // A temperature in the other unit, or a sleep time outside 1 to 29, is refused.
            Assert.Throws<Exception>(() => FileResultConverter.ReadChannelParameterFile(channelBack, channelText, TempUnit.F, NoLog, OperationLogSenderCode.PC, false));
            // Replace changes every channel's "SleepActiveTime=10" line, and 30 is one past the
            // accepted range.
            Assert.Throws<Exception>(() => FileResultConverter.ReadChannelParameterFile(channelBack, channelText.Replace("SleepActiveTime=10", "SleepActiveTime=30"), TempUnit.C, NoLog, OperationLogSenderCode.PC, false));
        }

        [Fact]
        public void OperationLog_WritesOneLineAnEventWithItsChannel()
        {
            var folder = Path.Combine(Folder, "operation");
            // Enabled (true) and given its own subfolder, so only this test's lines are read back.
            var log = OperationLoggerGetter.Get(folder, true);
            // Until a station ID is logged, lines carry the port name; after it they carry the ID,
            // as the expected lines show.
            log.SetPortName("ttyS0");
            log.Log(OperationLogTypeCode.Connected);
            log.Log(OperationLogTypeCode.StationId, "FX973_ST-1", OperationLogSenderCode.None);
            log.Log(OperationLogTypeCode.OperationStart, OperationLogSenderCode.Station, ChannelStatus.CH2);
            // The expected lines have no entry for this second Operation Start; only the CH2 start
            // appears.
            log.Log(OperationLogTypeCode.OperationStart, OperationLogSenderCode.Station, ChannelStatus.CH3);
            log.Log(OperationLogTypeCode.Error, "GRIP_ERR", OperationLogSenderCode.Station, ChannelStatus.CH3);
            log.Log(OperationLogTypeCode.ChangeSettingSw, "OFF", OperationLogSenderCode.PC, ChannelStatus.CH1);
            // After SetEnable(false), the Disconnected event writes nothing, so no sixth line is
            // expected.
            log.SetEnable(false);
            log.Log(OperationLogTypeCode.Disconnected);

            // The file name carries today's date. Splitting on CRLF with RemoveEmptyEntries drops
            // the empty piece after the final CRLF, and Substring(9) removes each line's first
            // nine characters, so the comparison starts at the port or station ID.
            var lines = ReadAll(folder, "FX973_Log" + DateTime.Now.ToString("yyyyMMdd") + ".log")
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Substring(9));
            Assert.Equal(new[] { "ttyS0 Connection", "ttyS0 Station ID=FX973_ST-1", "FX973_ST-1 Ch2,Operation Start Station",
                "FX973_ST-1 Ch3,GRIP_ERR Station", "FX973_ST-1 Ch1,Sw=OFF PC" }, lines);
        }

        [Fact]
        public void TraceLog_WritesEntriesAtTheChosenLevel()
        {
            var folder = Path.Combine(Folder, "trace");
            // The level is Warning, so Error is above it and Info below it; the two asserts check
            // both sides.
            var logger = LoggerGetter.Get(folder, SourceLevels.Warning);
            logger.Info("polled");
            logger.Error("lost the line");
            var text = ReadAll(folder, "*.log");
            Assert.Contains("lost the line", text);
            Assert.DoesNotContain("polled", text);
        }
    }
}
