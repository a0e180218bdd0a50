// The FX305 library's jobs through MainProc, as its caller joins it, against the station stand-in.
using System;
using System.IO;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Example;
using FX305_DeviceCommunication.Exceptions;
using Xunit;

namespace FX305_DeviceCommunication.Tests
{
    public class StationTests
    {
        [Fact]
        public void SerialLink_SendsAFrameAndReadsTheReply()
        {
            // No MainProc is involved here, only the serial link over the virtual line, with trace
            // logging Off.
            using (var line = new TestShared.VirtualLine("fx305"))
            using (var device = DeviceCommunicator.Create(LoggerGetter.Get(Path.GetTempPath(), System.Diagnostics.SourceLevels.Off), line.Port, 500))
            {
                // Command byte 0x10 goes out with two zero sub command bytes and no data. The
                // whole reply frame is compared byte for byte.
                device.SendCmd(new byte[] { 0x10 }, new byte[2], new byte[0]);
                Assert.Equal(new byte[] { 0x02, 0x11, 0x00, 0x00, 0x02, 0x00, 0x00, 0x13, 0x03 }, device.GetResponse());
                // ConnectedPort reports the port name given to Create.
                Assert.Equal(line.Port, device.ConnectedPort());
            }
        }

        [Fact]
        public void Connect_PollsStatusIdTemperaturesAndSettings()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // ChannelStatus is compared with the enum's zero value, which need not be a named
                // member.
                Assert.Equal((OperationStatusCode.Normal, (ChannelStatusCode)0, "POT-01", "1.00", 1234, 350, TempUnit.Celsius),
                    (s.Status.OperationStatus, s.Status.ChannelStatus, s.Status.Id, s.Status.StationVersionInfo,
                     s.Status.HeaterOperationTime, s.Status.SettingTemperature, s.Status.TempUnit));
                Assert.Equal(new[] { "0349C", "0350C", "0352C", "0351C" }, s.Temperatures.TemperatureList);
                // The display temperature is checked apart from the list of readings.
                Assert.Equal(("0351C", "PT-0001", "0.250"), (s.Temperatures.DisplayTemperature, s.Modify.GripId, s.Modify.TemperatureUpdateInterval));
                Assert.Equal((SolderType.Sn_Ag_Cu, "75", 500, "120", LockStatus.Unlock, true, false),
                    (s.System.SolderTypeParam, s.System.SolderPotSizeParam, s.System.LifeTimerTime, s.System.ShutOffTimerTime,
                     s.System.PasswordLock, s.System.OffsetLockOnPartialLock, s.System.PresetSelectLockOnPartialLock));
                Assert.Equal((350, 0, 330, 450, 0, true, false),
                    (s.Channel.SettingTemp, s.Channel.TempOffset, s.Channel.Preset2, s.Channel.Preset5, s.Channel.OperatePreset,
                     s.Channel.IsPreset3Enabled, s.Channel.IsPreset4Enabled));
            }
        }

        [Fact]
        public void SetId_IsWrittenAndReadBack()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                s.Status.SetIndividualId("BENCH-7");
                // The id is checked both in StationStatus and by a fresh GetId through Fx.
                Assert.Equal(("BENCH-7", "BENCH-7"), (s.Status.Id, s.Fx.GetId().IndividualId));
            }
        }

        [Fact]
        public void SystemAndChannelSettings_AreWrittenAndReadBack()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                s.System.SolderPotSizeParam = "100";
                s.System.ShutOffTimerTime = "600";
                s.System.PasswordLock = LockStatus.Partial;
                // A Fahrenheit unit is sent with the system settings. The read-back below shows
                // that this write does not change the unit.
                s.System.TempUnit = TempUnit.Fahrenheit;
                s.System.SetSystemParameter(s.System);
                // The channel write is set to Celsius, so its temperatures match the station's
                // actual unit.
                s.Channel.TempUnit = TempUnit.Celsius;
                s.Channel.TempOffset = -5;
                s.Channel.Preset3 = 375;
                s.Channel.OperatePreset = 3;
                s.Channel.SetChannelParameter(s.Channel);

                var system = new SystemParameter();
                var channel = new ChannelParameter();
                var adapter = FxCommunicatorAdapter.Create(s.Fx, s.Logger);
                // The system parameters are read first, because their TempUnit is passed to the
                // channel read.
                FileResultConverter.FileResultSystemParameterConver(adapter, system);
                FileResultConverter.FileResultChannelParameterConver(adapter, channel, system.TempUnit);
                // The settings write leaves the unit alone; only the temperature-mode write sends it.
                Assert.Equal(("100", "600", LockStatus.Partial, TempUnit.Celsius, SolderType.Sn_Ag_Cu),
                    (system.SolderPotSizeParam, system.ShutOffTimerTime, system.PasswordLock, system.TempUnit, system.SolderTypeParam));
                // SettingTemp was not touched, so 350 shows the other channel values were kept.
                Assert.Equal((-5, 375, 3, 350), (channel.TempOffset, channel.Preset3, channel.OperatePreset, channel.SettingTemp));
                // The caller's own System object also ends up Celsius, even though it was set to
                // Fahrenheit above.
                Assert.Equal(TempUnit.Celsius, s.System.TempUnit);
            }
        }

        [Fact]
        public void TempMode_SendsTheUnit()
        {
            // The stand-in does not convert its channel temperatures to the new unit, so they are left out here.
            var dataFile = Station.DataFileWith("SettingTemp=0350C\n", "", "TempOffset= 000C\n", "", "Preset1=0300C\n", "",
                "Preset2=0330C\n", "", "Preset3=0360C\n", "", "Preset4=0400C\n", "", "Preset5=0450C\n", "");
            using (var s = new Station(dataFile).Run(Station.Polled))
            {
                s.System.TempUnit = TempUnit.Fahrenheit;
                // SetTempMode is the write that sends the unit.
                s.System.SetTempMode(s.System);
                var system = new SystemParameter();
                FileResultConverter.FileResultSystemParameterConver(FxCommunicatorAdapter.Create(s.Fx, s.Logger), system);
                // The unit is read back from the station and also checked on the caller's object.
                Assert.Equal((TempUnit.Fahrenheit, TempUnit.Fahrenheit), (system.TempUnit, s.System.TempUnit));
            }
        }

        [Fact]
        public void AutoCalibrationReadings_AreFetchedWhenTheStationReportsThem()
        {
            // The operation status reply says something changed (sub status FF); 0800 names the measured temperature.
            var dataFile = Station.DataFileWith("0000 -", "0000/FF -", "0800 - 0 \\x04\\x01Sys", "0800 - 0 \\x05\\x01\n0800 - 0 \\x05\\x02");
            // The test waits until both the measurement temperature and the leak voltage are
            // stored.
            using (var s = new Station(dataFile).Run(x => x.Modify.MeasurementTemperature != null && x.Modify.LeakVolt != null))
            {
                Assert.Equal(("0352C", "0.52"), (s.Modify.MeasurementTemperature, s.Modify.LeakVolt));
            }
        }

        [Fact]
        public void StationErrorStatus_ReachesTheCallerAsErrorStatus()
        {
            // The channel status reply reports an error (sub status 80); the library asks FFFF which one.
            var dataFile = Station.DataFileWith("0002 3031", "0002/80 3031", "01NONE    ", "01H-SHORT_ERR");
            // The test waits until that text has arrived as HeaterSwitchError.
            using (var s = new Station(dataFile).Run(x => x.Status.LastErrorStatus == ErrorStatus.HeaterSwitchError))
            {
                Assert.Equal(ErrorStatus.HeaterSwitchError, s.Status.LastErrorStatus);
                // Stopped stays null, so a station error does not end the loop.
                Assert.Null(s.Stopped);
            }
        }

        [Fact]
        public void StationRejectingARequest_ThrowsMainStatusError()
        {
            // The station knows 0002 but not the channel asked for, and answers A3.
            using (var s = new Station(Station.DataFileWith("0002 3031", "0002 3032")))
            {
                var adapter = FxCommunicatorAdapter.Create(s.Fx, s.Logger);
                // The exception's message must be exactly "MainStatus:DATA_INVALID".
                Assert.Equal("MainStatus:DATA_INVALID",
                    Assert.Throws<MainStatusErrorException>(() => adapter.GetChannelOperationStatus()).Message);
            }
        }

        [Fact]
        public void OtherModel_IsRejectedDuringAPortSearch()
        {
            // The model text is changed and port search is on. The test waits until cancellation
            // is requested.
            using (var s = new Station(Station.DataFileWith("FX305       POT", "OTHER       POT")).Run(x => x.Cancel.IsCancellationRequested, true))
            {
                Assert.True(s.Cancel.IsCancellationRequested);
                Assert.Null(s.Stopped);
                // The search ends without an exception and without storing an id.
                Assert.Null(s.Status.Id);
            }
        }

        [Fact]
        public void SettingsFileValueOutOfRange_StopsTheConnect()
        {
            // SettingTemp is raised to "0600C". With x => false, Run waits until the worker exits
            // or 15 s pass.
            using (var s = new Station(Station.DataFileWith("SettingTemp=0350C", "SettingTemp=0600C")).Run(x => false))
            {
                // IsType matches the exact type, and the loop has requested cancellation itself.
                Assert.IsType<Exception>(s.Stopped);
                Assert.True(s.Cancel.IsCancellationRequested);
            }
        }

        [Fact]
        public void Disconnect_EndsTheLoop()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // Cutting the line must end the loop within 30 s.
                s.Line.Disconnect();
                Assert.True(s.WaitFor(x => x.Stopped != null, 30));
                Assert.IsType<DisconnectException>(s.Stopped);
                // This station reports PortError for a lost line.
                Assert.Equal(ErrorStatus.PortError, s.Status.LastErrorStatus);
            }
        }
    }
}
