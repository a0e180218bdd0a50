// 002's jobs: the serial link, the system and channel settings files through the station
// stand-in, and the parameter-file text without the station; then the file rules' error paths.
using System;
using System.IO;
using System.Linq;
using FX971_DeviceCommunication.CodeDefinitions;
using FX971_DeviceCommunication.Example;
using FX971_DeviceCommunication.Exceptions;
using TestShared;
using Xunit;

namespace FX971_DeviceCommunication.Tests
{
    public class FX971DeviceCommunicationTests
    {
        /// <summary>
        /// One logger serves every test and every link opened here.
        /// </summary>
        private static readonly IDeviceCommunicationLogger Logger = new TraceLogger();

        private static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fx971.txt");

        /// <summary>A settings file as the stand-in's data file holds it.</summary>
        private static string StationFile(string name)
        {
            // Takes the lines between the section's header and [end] and joins them with CRLF, so
            // the result has no trailing line break; a missing section gives an empty string.
            return string.Join("\r\n", File.ReadAllLines(DataFile)
                .SkipWhile(x => x != "[" + name + "]").Skip(1).TakeWhile(x => x != "[end]"));
        }

        private static void WithStation(Action<FxCommunicatorAdapter> job, string dataFile = null)
        {
            using (var line = new VirtualLine("fx971", dataFile))
            using (var device = DeviceCommunicator.Create(Logger, line.Port, 2000))
            {
                job(FxCommunicatorAdapter.Create(new FxCommunicator(device), Logger));
            }
        }

        [Fact]
        public void DeviceCommunicator_SendsFrameAndReadsReply()
        {
            using (var line = new VirtualLine("fx971"))
            using (var device = DeviceCommunicator.Create(Logger, line.Port, 2000))
            {
                device.SendCmd(new byte[] { 0x10 }, new byte[2], new byte[0]);
                Assert.Equal(new byte[] { 0x02, 0x11, 0, 0, 0x02, 0, 0, 0x13, 0x03 }, device.GetResponse());
            }
        }

        [Fact]
        public void SystemSettings_LoadAndWriteBack_WithTempUnit()
        {
            WithStation(adapter =>
            {
                var system = new SystemParameter();
                FileResultConverter.FileResultSystemParameterConver(adapter, system);
                Assert.Equal((10, 200, 100, "---", TempUnit.C),
                    (system.SleepActiveTime, system.SleepTemp, system.LowTempAlarm, system.Password, system.TempUnit));

                system.TempUnit = TempUnit.F;
                system.SleepTemp = 400;
                system.LowTempAlarm = 212;
                // This variant writes the unit as well, so the reload keeps F together with the
                // new temperatures.
                FileResultConverter.PutSystemParameterFileForTempmode(adapter, system);

                var again = new SystemParameter();
                FileResultConverter.FileResultSystemParameterConver(adapter, again);
                Assert.Equal((TempUnit.F, 400, 212), (again.TempUnit, again.SleepTemp, again.LowTempAlarm));
            });
        }

        [Fact]
        public void SystemSettings_WriteBackWithoutTempUnit_KeepsStationUnit()
        {
            WithStation(adapter =>
            {
                var system = new SystemParameter();
                FileResultConverter.FileResultSystemParameterConver(adapter, system);
                system.SleepActiveTime = 5;
                system.IsReadyAlarmEnabled = true;
                system.TempUnit = TempUnit.F;
                FileResultConverter.PutSystemParameterFile(adapter, system);

                var text = adapter.GetFileAllText(FileTypeCode.Sys);
                // The asserts take whole CRLF-bounded lines: SleepActiveTime 5 is padded to two
                // digits, and SleepTemp carries the object's F letter.
                Assert.Contains("\r\nSleepActiveTime=05\r\nSleepTemp=0200F\r\n", text);
                Assert.Contains("\r\nIsReadyAlarmEnabled=ON\r\n", text);
                // Without the unit variant, the station text keeps TempUnit=C even though the
                // object holds F.
                Assert.Contains("\r\nTempUnit=C\r\n", text);
            });
        }

        [Fact]
        public void ChannelSettings_LoadAndWriteBack()
        {
            WithStation(adapter =>
            {
                var channel = new ChannelParameter();
                FileResultConverter.FileResultChannelParameterConver(adapter, channel, TempUnit.C);
                Assert.Equal((350, 0, 400, false), (channel.SettingTemp, channel.TempOffset, channel.Preset4, channel.IsPreset4Enabled));

                channel.SettingTemp = 380;
                channel.TempOffset = -5;
                channel.IsPreset4Enabled = true;
                FileResultConverter.PutChannelParameterFile(adapter, channel);

                var again = new ChannelParameter();
                FileResultConverter.FileResultChannelParameterConver(adapter, again, TempUnit.C);
                // The reload shows the station kept the new setpoint, the negative offset and the
                // preset flag.
                Assert.Equal((380, -5, true), (again.SettingTemp, again.TempOffset, again.IsPreset4Enabled));
            });
        }

        [Fact]
        public void SystemSettingsText_WrittenAndReadBack()
        {
            var system = new SystemParameter();
            // The station's own section serves as input text, so these text tests need no link.
            FileResultConverter.ReadSystemParameterFile(system, StationFile("Sys"), true);
            system.Password = "ABC";
            system.PasswordLock = LockStatus.Partial;
            system.TempSetLockOnPartialLock = false;
            system.TempUnit = TempUnit.F;
            system.SleepTemp = 400;
            system.LowTempAlarm = 212;

            var again = new SystemParameter();
            // The written text uses the station section as its template, and reading it back
            // returns the changed values, the unit included.
            FileResultConverter.ReadSystemParameterFile(again, FileResultConverter.WriteSystemParameterFile(system, StationFile("Sys"), true), true);
            Assert.Equal(("ABC", LockStatus.Partial, false, TempUnit.F, 400),
                (again.Password, again.PasswordLock, again.TempSetLockOnPartialLock, again.TempUnit, again.SleepTemp));

            var saveFile = FileResultConverter.WriteSystemParameterSaveFile(system, StationFile("Sys"));
            Assert.Contains("\r\nSleepTemp=0400F\r\n", saveFile);
            // The save-file writer puts SleepTemp in F but leaves the template's TempUnit=C line
            // as it was.
            Assert.Contains("\r\nTempUnit=C\r\n", saveFile);
        }

        [Fact]
        public void ChannelSettingsText_WrittenAndReadBack()
        {
            var channel = new ChannelParameter();
            FileResultConverter.ReadChannelParameterFile(channel, StationFile("Chn"), TempUnit.C);
            channel.Preset3 = 360;
            channel.OperatePreset = 3;

            var again = new ChannelParameter();
            FileResultConverter.ReadChannelParameterFile(again, FileResultConverter.WriteChannelParameterFile(channel, StationFile("Chn")), TempUnit.C);
            Assert.Equal((360, 3), (again.Preset3, again.OperatePreset));

            var saveFile = FileResultConverter.WriteChannelParameterSaveFile(channel, StationFile("Chn"));
            Assert.Contains("\r\nPreset3=0360C\r\n", saveFile);
            // In the save file OperatePreset is written as 00 even though the object holds 3,
            // while the normal writer above carries 3 through.
            Assert.Contains("\r\nOperatePreset=00\r\n", saveFile);
        }

        [Theory]
        [InlineData("SleepActiveTime=10", "SleepActiveTime=30")] // out of range (1 to 29)
        [InlineData("SleepTemp=0200C\r\n", "")] // missing key
        [InlineData("Password=---", "Password=ABG")] // not of A-F
        public void SystemSettingsText_Rejected(string line, string replacement)
        {
            // Replace changes every match; the second row includes the CRLF, so the whole line
            // goes and the key is missing.
            var text = StationFile("Sys").Replace(line, replacement);
            // ThrowsAny accepts any exception type, subclasses included.
            Assert.ThrowsAny<Exception>(() => FileResultConverter.ReadSystemParameterFile(new SystemParameter(), text, true));
        }

        [Fact]
        public void MissingStationFile_RaisesStatusError()
        {
            var dataFile = Path.GetTempFileName();
            File.WriteAllLines(dataFile, File.ReadAllLines(DataFile).TakeWhile(x => x != "[Chn]"));
            // A section missing on the station reaches the caller as MainStatusErrorException from
            // the channel read.
            WithStation(adapter => Assert.Throws<MainStatusErrorException>(
                () => FileResultConverter.FileResultChannelParameterConver(adapter, new ChannelParameter(), TempUnit.C)), dataFile);
            // GetTempFileName created this file, so it is removed here.
            File.Delete(dataFile);
        }
    }
}
