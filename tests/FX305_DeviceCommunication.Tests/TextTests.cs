// Settings converted to and from parameter-file text without the station, the temperature text,
// and the frame checks.
using System;
using System.Diagnostics;
using System.IO;
using FX305_DeviceCommunication.NotifyPropertyChanged;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Example;
using FX305_DeviceCommunication.Exceptions;
using Xunit;

namespace FX305_DeviceCommunication.Tests
{
    public class TextTests
    {
        /// <summary>
        /// System text is written first into a template built from both objects' output parameters,
        /// then channel text is written over that result; each object then reads back from the
        /// combined text.
        /// </summary>
        [Fact]
        public void ParameterFileText_RoundTrips()
        {
            var system = new SystemParameter { SolderTypeParam = SolderType.Sn_Bi, SolderPotSizeParam = "50", IsLifeTimerEnabled = true,
                LifeTimerTime = 250, ShutOffTimerTime = "720", PasswordLock = LockStatus.Lock, TempSetLockOnPartialLock = true,
                Password = "ABC", TempUnit = TempUnit.Fahrenheit };
            // IsPreset1Enabled is left unset here, so the read-back below expects false for it
            // next to the true of IsPreset2Enabled.
            var channel = new ChannelParameter { TempUnit = TempUnit.Fahrenheit, SettingTemp = 700, TempOffset = -12, Preset1 = 450,
                Preset2 = 500, Preset3 = 600, Preset4 = 800, Preset5 = 990, IsPreset2Enabled = true };
            // MainProc hands out the converters; nothing here reaches the line.
            MainProc.Create(new FxCommunicator(null), LoggerGetter.Get(Path.GetTempPath(), SourceLevels.Off),
                new SensorTemperatureNotifyPropertyChanged(), new StationStatus(), channel, system, new AutoCalibration(),
                new ModifyResultNotifyPropertyChanged());
            var text = channel.WriteParameterSaveFile(channel, system.WriteParameterSaveFile(system, Template.Of(system.OutPutParameter, channel.OutPutParameter)));
            // A negative offset is written as a minus sign, three digits and the unit letter: -12
            // in Fahrenheit gives -012F.
            Assert.Contains("TempOffset=-012F\r\n", text);

            var systemRead = new SystemParameter();
            // The reader gets the same unit as the writer, since temperature text whose letter
            // differs from the settings unit is refused, as the temperature test shows.
            var channelRead = new ChannelParameter { TempUnit = TempUnit.Fahrenheit };
            // The appended TempUnit line puts a unit key into the text, so the check on
            // systemRead's unit below has something to leave out.
            system.ReadParameterFile(systemRead, text + "TempUnit=Fahrenheit\r\n");
            // The channel reads the same combined text, system keys included.
            channel.ReadParameterFile(channelRead, text);
            Assert.Equal((SolderType.Sn_Bi, "50", true, 250, "720", LockStatus.Lock, true, "ABC"),
                (systemRead.SolderTypeParam, systemRead.SolderPotSizeParam, systemRead.IsLifeTimerEnabled, systemRead.LifeTimerTime,
                 systemRead.ShutOffTimerTime, systemRead.PasswordLock, systemRead.TempSetLockOnPartialLock, systemRead.Password));
            // A parameter file does not carry the unit into the settings.
            Assert.Equal(TempUnit.Celsius, systemRead.TempUnit);
            Assert.Equal((700, -12, 450, 990, true, false),
                (channelRead.SettingTemp, channelRead.TempOffset, channelRead.Preset1, channelRead.Preset5,
                 channelRead.IsPreset2Enabled, channelRead.IsPreset1Enabled));
            // Keys the text lacks are passed over, and a last line without CRLF takes its value.
            Assert.Equal("Name\r\nPassword=ABC", FileResultConverter.WriteSystemParameterFile(system, "Name\r\nPassword=XYZ", false));
        }

        [Fact]
        public void ParameterFileText_WithABadValue_IsRefused()
        {
            var system = new SystemParameter();
            // Assert.Throws needs the exact type Exception, so a subclass thrown here would fail
            // the test. Each text holds one key only, so these lines show that the read throws,
            // not which check fires.
            Assert.Throws<Exception>(() => FileResultConverter.ReadSystemParameterFile(system, "Password=ABG\r\n", false));
            Assert.Throws<Exception>(() => FileResultConverter.ReadSystemParameterFile(system, "ShutOffTimerTime=090\r\n", false));
            Assert.Throws<Exception>(() => FileResultConverter.ReadChannelParameterFile(new ChannelParameter(), "Preset1=0150C\r\n", TempUnit.Celsius));
        }

        [Fact]
        public void Temperature_MustCarryTheSettingsUnit()
        {
            // Temperatures take four digits and the unit letter; an offset also has a sign place,
            // which holds a space when positive, so 5 in Fahrenheit gives " 005F".
            Assert.Equal((350, "0350C", " 005F"), (TemperatureConverter.GetTemperatureInt("0350C", TempUnit.Celsius),
                TemperatureConverter.GetTemperatureString(350, TempUnit.Celsius), TemperatureConverter.GetOffsetTemperatureString(5, TempUnit.Fahrenheit)));
            // The same text read against Fahrenheit is refused, because its letter is C.
            Assert.Throws<Exception>(() => TemperatureConverter.GetTemperatureInt("0350C", TempUnit.Fahrenheit));
        }

        [Fact]
        public void ReplyFrame_WithAWrongCodeOrChecksum_IsRefused()
        {
            // The frame built here is used as a reply to the two command codes checked below.
            var reply = CommandBytesCreator.CreateCommandBytes(new byte[] { 0x55 }, new byte[] { 0x00, 0x01 }, new byte[] { 0x00, 0x00 });
            ValidityChecker.ValidityCheck(FxCommandCode.GET, reply);
            // The same bytes fail under PUT with a format error, so the expected command code
            // takes part in the check.
            Assert.Throws<FormatErrorException>(() => ValidityChecker.ValidityCheck(FxCommandCode.PUT, reply));
            // Raising the second-to-last byte by one (wrapping 0xFF to 0x00, as byte arithmetic
            // does) gives a checksum error under GET, where the code itself still matches.
            reply[reply.Length - 2]++;
            Assert.Throws<CheckSumException>(() => ValidityChecker.ValidityCheck(FxCommandCode.GET, reply));
        }
    }
}
