// The jobs that need no station: parameter-file text both ways, the operation log, the trace log,
// and the reply checks (checksum, reply code) on frames the line could deliver.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Example;
using FR850_DeviceCommunication.Exceptions;
using FR850_DeviceCommunication.Interface;
using Xunit;

namespace FR850_DeviceCommunication.Tests
{
    /// <summary>
    /// Each test needs no running station loop. The parameter texts go through FileResultConverter
    /// in both directions, the loggers write into a temp folder, and the reply checks run through a
    /// fake line that hands back whatever frame the test stores.
    /// </summary>
    public class FileAndLogTests
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no dashes. It gives every test run its own
        /// folder, and being static, every test in this class shares that folder.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "fr850-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is the operation logger passed to the converter calls, which all require one. It
        /// gets an empty port name and false as its last argument, where the logging test passes a
        /// port name and true.
        /// </summary>
        private static readonly IOperationLogger NoLog = OperationLoggerGetter.Get(Folder, "", false);

        /// <summary>
        /// This cuts one section out of the station data file. It skips lines up to the header
        /// "[name]", drops the header, then takes lines until the first "[end]", joining them with
        /// CRLF. For "Chn" it returns the lines between "[Chn]" and the next "[end]". A missing
        /// header gives an empty string, and a missing "[end]" takes the rest of the file.
        /// </summary>
        private static string StationFile(string name)
        {
            var lines = File.ReadAllLines(Station.DataFile).SkipWhile(x => x != "[" + name + "]").Skip(1).TakeWhile(x => x != "[end]");
            return string.Join("\r\n", lines);
        }

        private static string ReadAll(string folder, string pattern)
        {
            // Files from every subfolder are joined in the order Directory.GetFiles returns them.
            return string.Concat(Directory.GetFiles(folder, pattern, SearchOption.AllDirectories).Select(x =>
            {
                // FileShare.ReadWrite lets the read open a log that a logger still holds open for
                // writing. File.ReadAllText asks only for read sharing, so it would fail on such a
                // file.
                using (var reader = new StreamReader(new FileStream(x, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    return reader.ReadToEnd();
                }
            }));
        }

        [Fact]
        public void ChannelParameterFileText_BothWays()
        {
            var channel = new ChannelParameter();
            // The start values come from the data file's "Chn" section, read as Celsius.
            FileResultConverter.ReadChannelParameterFile(channel, StationFile("Chn"), TempUnit.C, NoLog, OperationLogSenderCode.PC, false);
            // These three fields are changed so the written text differs from the section it was
            // read from.
            channel.TempOffset = -5;
            channel.OperatePreset = 3;
            channel.LinkPreset2 = PresetDefinition.Preset4;
            var text = FileResultConverter.WriteChannelParameterFile(channel, Keys.Template(channel.OutPutParameter));
            // The expected formats, as the assertions show them: 350 is written as "0350C", -5 as
            // "-005C", the selected preset 3 as "03", and Preset4 as "04". The Flow and Preset3
            // values come unchanged from the section.
            foreach (var line in new[] { "SettingTemp=0350C", "TempOffset=-005C", "Flow=050", "Preset3TimerMode=Opened", "OperatePreset=03", "LinkPreset2=04" })
            {
                // The trailing CRLF is part of the match, so a longer value that only starts with
                // the expected text cannot pass.
                Assert.Contains(line + "\r\n", text);
            }

            var back = new ChannelParameter();
            // The text just written is read into a fresh object, so the values checked come only
            // from the text.
            FileResultConverter.ReadChannelParameterFile(back, text, TempUnit.C, NoLog, OperationLogSenderCode.PC, false);
            // Preset 3 being selected on reading takes its values into the working ones.
            Assert.Equal((-5, 3, PresetDefinition.Preset4, 400, 60, 30, TimerMode.Opened),
                (back.TempOffset, back.OperatePreset, back.LinkPreset2, back.SettingTemp, back.Flow, back.Timer, back.TimerMode));
            // The same Celsius text read with TempUnit.F must throw. Assert.Throws matches the
            // exact type, so a subclass of Exception would fail here.
            Assert.Throws<Exception>(() => FileResultConverter.ReadChannelParameterFile(back, text, TempUnit.F, NoLog, OperationLogSenderCode.PC, false));
        }

        [Fact]
        public void SystemParameterFileText_BothWays()
        {
            var system = new SystemParameter();
            // Passing true takes the unit from the section. The read with false further down shows
            // that flag decides it.
            FileResultConverter.ReadSystemParameterFile(system, StationFile("Sys"), true, NoLog, OperationLogSenderCode.PC, false);
            system.PasswordLock = LockStatus.Partial;
            system.Password = "ABC";
            system.IsAutoShutOffEnabled = false;
            system.TempUnit = TempUnit.F;
            var text = FileResultConverter.WriteSystemParameterFile(system, Keys.Template(system.OutPutParameter), true);
            // false is written as "OFF". OffsetLockOnPartialLock and AutoShutOffActiveTime were
            // not touched, so their lines come from the section through the read and the write.
            foreach (var line in new[] { "PasswordLock=Partial", "Password=ABC", "IsAutoShutOffEnabled=OFF", "OffsetLockOnPartialLock=Lock", "AutoShutOffActiveTime=30", "TempUnit=F" })
            {
                Assert.Contains(line + "\r\n", text);
            }

            var back = new SystemParameter();
            FileResultConverter.ReadSystemParameterFile(back, text, true, NoLog, OperationLogSenderCode.PC, false);
            // OffsetLockOnPartialLock and the transit buzzer flag were never set in this test.
            // Their true values have survived a full read, write and read.
            Assert.Equal((LockStatus.Partial, "ABC", false, true, true, 30, TempUnit.F),
                (back.PasswordLock, back.Password, back.IsAutoShutOffEnabled, back.OffsetLockOnPartialLock,
                 back.IsOperateStatusTransitBuzzerEnabled, back.AutoShutOffActiveTime, back.TempUnit));
            // The unit is taken only when asked for; a password outside A-F is refused.
            var withoutUnit = new SystemParameter();
            // With false, TempUnit keeps the value a fresh SystemParameter has, which the next
            // line expects to be C even though the text says F.
            FileResultConverter.ReadSystemParameterFile(withoutUnit, text, false, NoLog, OperationLogSenderCode.PC, false);
            Assert.Equal(TempUnit.C, withoutUnit.TempUnit);
            // Only the password value changes case here. The lowercase letters are expected to
            // raise a plain Exception.
            Assert.Throws<Exception>(() => FileResultConverter.ReadSystemParameterFile(back, text.Replace("=ABC", "=abc"), true, NoLog, OperationLogSenderCode.PC, false));
            // Replace changes every "=30" in the text, AutoShutOffActiveTime=30 among them. The
            // test expects that text to be refused.
            Assert.Throws<Exception>(() => FileResultConverter.ReadSystemParameterFile(back, text.Replace("=30", "=61"), true, NoLog, OperationLogSenderCode.PC, false));
        }

        [Fact]
        public void OperationLog_WritesOneLineAnEventAndSkipsRepeats()
        {
            var folder = Path.Combine(Folder, "operation");
            // The port name "ttyS0" prefixes each line until a station id is logged.
            var log = OperationLoggerGetter.Get(folder, "ttyS0", true);
            log.Log(OperationLogTypeCode.Connected);
            // After StationId, the id "ST-1" replaces the port name as the prefix of the following
            // lines, as the expected lines show.
            log.Log(OperationLogTypeCode.StationId, "ST-1", OperationLogSenderCode.None);
            log.Log(OperationLogTypeCode.OperationStart, OperationLogSenderCode.Station);
            // This second identical OperationStart is absent from the expected lines, so a repeat
            // of the same event is not written again. The two identical errors below are handled
            // the same way.
            log.Log(OperationLogTypeCode.OperationStart, OperationLogSenderCode.Station);
            log.Log(OperationLogTypeCode.Error, "SENSOR_ERR", OperationLogSenderCode.Station);
            log.Log(OperationLogTypeCode.Error, "SENSOR_ERR", OperationLogSenderCode.Station);
            log.Log(OperationLogTypeCode.ChangeSettingIsOperationStatusTransitBuzzerEnabled, "OFF", OperationLogSenderCode.PC);
            // After SetEnable(false), the Disconnected event is not written, so exactly five lines
            // are expected.
            log.SetEnable(false);
            log.Log(OperationLogTypeCode.Disconnected);

            // The file name carries today's date as yyyyMMdd. Substring(9) drops each line's first
            // nine characters, so each comparison starts at the port name or the station id.
            var lines = ReadAll(folder, "FR850_Log" + DateTime.Now.ToString("yyyyMMdd") + ".log")
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Substring(9));
            Assert.Equal(new[] { "ttyS0 Connection", "ttyS0 Station ID=ST-1", "ST-1 Operation Start Station",
                "ST-1 SENSOR_ERR Station", "ST-1 Operation Status Transit Buzzer=OFF PC" }, lines);
        }

        [Fact]
        public void TraceLog_WritesEntriesAtTheChosenLevel()
        {
            var folder = Path.Combine(Folder, "trace");
            // Warning is the threshold, so Info falls below it and Error passes.
            var logger = LoggerGetter.Get(folder, SourceLevels.Warning);
            logger.Info("polled");
            logger.Error("lost the line");
            var text = ReadAll(folder, "*.log");
            Assert.Contains("Error", text);
            Assert.Contains("lost the line", text);
            // The Info text must be absent. The Error entry must be present with both its level
            // name and its text.
            Assert.DoesNotContain("polled", text);
        }

        [Fact]
        public void Reply_WithBadChecksumOrWrongReplyCode_IsRefused()
        {
            // The data is two zero bytes followed by fixed-width ASCII text. GetId is expected to
            // take "STATION-01" from it as IndividualId.
            var data = new byte[] { 0, 0 }.Concat(Encoding.ASCII.GetBytes("FR850       STATION-01      1.00")).ToArray();
            var reply = CommandBytesCreator.CreateCommandBytes(new byte[] { 0x55 }, new byte[] { 0, 1 }, data);
            var line = new Replying();
            // The adapter runs over FxCommunicator and the fake line, with trace logging Off.
            // Because the fake returns Reply for any request, each case below changes only the
            // stored frame.
            var adapter = FxCommunicatorAdapter.Create(new FxCommunicator(line, "line"), LoggerGetter.Get(Folder, SourceLevels.Off), NoLog);

            // A valid frame comes first, so each failure below follows from a single change to it.
            line.Reply = reply;
            Assert.Equal("STATION-01", adapter.GetId().IndividualId);
            // This adds one to the byte before the last, leaves every other byte as it was, and
            // expects a CheckSumException.
            line.Reply = reply.Select((x, i) => i == reply.Length - 2 ? (byte)(x + 1) : x).ToArray();
            Assert.Throws<CheckSumException>(() => adapter.GetId());
            // The same data under command byte 0x11 instead of 0x55 is expected to give a
            // FormatErrorException.
            line.Reply = CommandBytesCreator.CreateCommandBytes(new byte[] { 0x11 }, new byte[] { 0, 1 }, data);
            Assert.Throws<FormatErrorException>(() => adapter.GetId());
            // Data { 0xA2, 0 } under the usual command byte is expected to give a
            // MainStatusErrorException instead of an id.
            line.Reply = CommandBytesCreator.CreateCommandBytes(new byte[] { 0x55 }, new byte[] { 0, 1 }, new byte[] { 0xA2, 0 });
            Assert.Throws<MainStatusErrorException>(() => adapter.GetId());
        }

        [Fact]
        public void SensorTemperatureReply_KeepsItsOwnNotExecutedFlag()
        {
            // A reply to sub command { 2, 1 } that carries only { 0, 0x88 } is expected to set
            // IsSensorTempComNotExec.
            var notExecuted = Results.SensorTemperatureResult.Create(CommandBytesCreator.CreateCommandBytes(new byte[] { 0x55 }, new byte[] { 2, 1 }, new byte[] { 0, 0x88 }));
            var data = new byte[] { 0, 0, 0, 0, 0, 11, 0x30, 0x31, 0x20, 0x33, 0x35, 0x30, 0x43 };
            // This 13-byte data block is expected to parse into the single reading "350C" with the
            // flag left false. Each result object therefore keeps its own flag.
            var temperatures = Results.SensorTemperatureResult.Create(CommandBytesCreator.CreateCommandBytes(new byte[] { 0x55 }, new byte[] { 2, 1 }, data));

            Assert.Equal(new[] { "350C" }, temperatures.SensorTemperatureList);
            Assert.True(notExecuted.IsSensorTempComNotExec);
            Assert.False(temperatures.IsSensorTempComNotExec);
        }

        /// <summary>A line that answers every command with the reply the test sets.</summary>
        private sealed class Replying : IDeviceCommunicator
        {
            /// <summary>
            /// GetResponse returns this field on every call and SendCmd ignores the request, so any
            /// command gets whatever frame the test stored last.
            /// </summary>
            public byte[] Reply;
            public void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes) { }
            public byte[] GetResponse() => Reply;
            public string GetPortName() => "line";
            public string ConnectedPort() => "line";
            public void Dispose() { }
        }
    }
}
