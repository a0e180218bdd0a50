// The FX973 library's jobs through MainProc, as its caller joins it, against the station stand-in,
// then the error paths that differ from the one-channel stations: the channel an error belongs to,
// the multi-block sensor readings and a block the station does not send.
using System;
using System.IO;
using System.Linq;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Example;
using FX973_DeviceCommunication.Exceptions;
using Xunit;

namespace FX973_DeviceCommunication.Tests
{
    /// <summary>
    /// Each test starts its own station on a fresh virtual line and usually waits for the first
    /// poll before it acts or asserts.
    /// </summary>
    public class StationTests
    {
        [Fact]
        public void Connect_PollsTheThreeChannelsAndTheirSensors()
        {
            // Run returns once Polled holds or the worker stops; the using block then cancels and
            // joins it.
            using (var s = new Station().Run(Station.Polled))
            {
                var st = s.Status;
                // These values are the data file's answers as MainProc stored them in the shared
                // result objects.
                Assert.Equal((OperationStatusCode.RUN, 5, "STATION-01", "1.00", "07", ChannelStatus.CH1),
                    (st.OperationStatus, st.VaccumLevel, st.Id, st.StationVersionInfo, s.System.ActiveChannel, s.System.SelectChannel));
                Assert.Equal(new[] { "RUN T1-B001 00100", "RUN T2-C002 00100", "RUN T3-D003 00200" }, new[]
                {
                    $"{st.Channel1OperationStatus} {st.Channel1GripId} {st.Channel1TemperatureUpdateInterval}",
                    $"{st.Channel2OperationStatus} {st.Channel2GripId} {st.Channel2TemperatureUpdateInterval}",
                    $"{st.Channel3OperationStatus} {st.Channel3GripId} {st.Channel3TemperatureUpdateInterval}",
                });
                // 42 readings in three blocks: each of the six sensors has its seven.
                Assert.Equal(Enumerable.Range(350, 7).Select(x => $"0{x}C"), s.Temperatures.TemperatureList);
                // $"0{x}C" gives "0375C" through "0381C": this sensor's seven readings are
                // consecutive values.
                Assert.Equal(Enumerable.Range(375, 7).Select(x => $"0{x}C"), s.Temperatures.Sensor2Channel2TemperatureList);
                Assert.Equal(Enumerable.Range(295, 7).Select(x => $"0{x}C"), s.Temperatures.Sensor2Channel3TemperatureList);
                Assert.Equal((350, 380, 410, true, 30, TempUnit.C),
                    (s.Channel.Channel1SettingTemp, s.Channel.Channel2SettingTemp, s.Channel.Channel3SettingTemp,
                     s.Channel.Channel3Sw, s.System.AutoShutOffActiveTime, s.System.TempUnit));
                // WaitFor is used because the operation log line may be written after the poll's
                // results are set.
                Assert.True(s.WaitFor(x => x.OperationLog.Contains("STATION-01 Ch1,Operation Start Station")));
                Assert.Contains(" Connection\r\n", s.OperationLog);
            }
        }

        [Fact]
        public void PortSearch_GivesUpOnAnotherModel()
        {
            // The model text in the data file is replaced. The condition never holds, so WaitFor
            // returns when the worker ends or after 15 s. The asserts show that MainProc ended
            // without throwing, cancelled the shared token itself, stored no ID and logged no
            // connection.
            using (var s = new Station(Station.DataFileWith("FX973       STATION", "OTHER       STATION")).Run(x => false, true))
            {
                Assert.Null(s.Stopped);
                Assert.True(s.Cancel.IsCancellationRequested);
                Assert.Null(s.Status.Id);
                Assert.DoesNotContain("Connection", s.OperationLog);
            }
        }

        [Fact]
        public void SetId_IsWrittenAndReadBack()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // The asserts check the stored result, a fresh read from the station and the log
                // entry, which carries the "FX973_" prefix.
                s.Status.SetIndividualId("BENCH-7");
                Assert.Equal(("BENCH-7", "BENCH-7"), (s.Status.Id, s.Fx.GetId().IndividualId));
                Assert.Contains("Station ID=FX973_BENCH-7", s.OperationLog);
            }
        }

        [Fact]
        public void SelectPreset_OnOneChannel()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // Only channel "02" is changed; reading all three presets back shows channels 01
                // and 03 still at 0.
                s.Channel.SetPreset("02", "3");
                Assert.Equal((0, 3, 0), (s.Fx.GetOperationPreset("01").OperationPresetNumber,
                    s.Fx.GetOperationPreset("02").OperationPresetNumber, s.Fx.GetOperationPreset("03").OperationPresetNumber));
                Assert.Contains("STATION-01 Operate Preset=3 PC", s.OperationLog);
            }
        }

        [Fact]
        public void ChannelSwitch_TurnsOneChannelOff()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                s.Channel.Channel2Sw = false;
                // The property is set before the call, and the call names CH2; the files then show
                // channel 2 off and channel 1 still on.
                s.Channel.SetChannelSwitch(s.Channel, ChannelStatus.CH2);
                var files = s.StationFiles();
                Assert.Contains("\r\nChannel2Sw=OFF\r\n", files);
                Assert.Contains("\r\nChannel1Sw=ON\r\n", files);
                // The channel's operation status comes from the polls, so the test waits for a
                // later poll to report OFF.
                Assert.True(s.WaitFor(x => x.Status.Channel2OperationStatus == ChannelOperationStatusCode.OFF));
                Assert.Equal((ChannelOperationStatusCode.RUN, false), (s.Status.Channel1OperationStatus, s.Channel.Channel2Sw));
                Assert.Contains("Ch2,Sw=OFF PC", s.OperationLog);
            }
        }

        [Fact]
        public void SetTemperature_OfTheFlaggedChannelOnly()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // Channel 1 is changed but not flagged, so it is not sent. Afterwards the object
                // holds the station's values again: 350 for channel 1 and the written 390 for
                // channel 2.
                s.Channel.Channel1SettingTemp = 300;
                s.Channel.Channel2SettingTemp = 390;
                s.Channel.CH2_SetTemp_Changed = true;
                s.Channel.SetSettingTemp(s.Channel);
                var files = s.StationFiles();
                Assert.Contains("\r\nChannel2SettingTemp=0390C\r\n", files);
                Assert.Contains("\r\nChannel1SettingTemp=0350C\r\n", files);
                Assert.Equal((350, 390), (s.Channel.Channel1SettingTemp, s.Channel.Channel2SettingTemp));
                Assert.Contains("Ch2,Setting Temp=0390C PC", s.OperationLog);
            }
        }

        [Fact]
        public void SetOffset_OfTheFlaggedChannelOnly()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // -5 is written as "-005C", and channel 1's offset stays at the file's 0.
                s.Channel.Channel3TempOffset = -5;
                s.Channel.CH3_OffsetTemp_Changed = true;
                s.Channel.SetTempOffset(s.Channel);
                Assert.Contains("\r\nChannel3TempOffset=-005C\r\n", s.StationFiles());
                Assert.Equal((0, -5), (s.Channel.Channel1TempOffset, s.Channel.Channel3TempOffset));
                Assert.Contains("Ch3,Temp Offset=-005C PC", s.OperationLog);
            }
        }

        [Fact]
        public void ActiveChannel_IsWritten()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // SelectChannel is what SetActiveChannel writes; CH2 appears in the file as
                // "ActiveChannel=CH2".
                s.System.SelectChannel = ChannelStatus.CH2;
                s.System.SetActiveChannel(s.System);
                Assert.Contains("\r\nActiveChannel=CH2\r\n", s.StationFiles());
                Assert.Contains("Active Ch=CH2 PC", s.OperationLog);
            }
        }

        [Fact]
        public void AllSettings_AreWrittenAndReadBack()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // A preset and its enable flag are set together.
                s.Channel.Channel3Preset4 = 420;
                s.Channel.IsChannel3Preset4Enabled = true;
                s.Channel.Channel1SleepActiveTime = 15;
                s.Channel.SetChannelParameter(s.Channel);
                s.System.VacuumMode = VacuumMode.TIMER;
                s.System.IsReadyAlarmEnabled = true;
                s.System.SetSystemParameter(s.System);

                var adapter = FxCommunicatorAdapter.Create(s.Fx, s.Logger, s.OperationLogger);
                var system = new SystemParameter();
                var channel = new ChannelParameter();
                // The system file is read first because the channel conversion needs
                // system.TempUnit. The expected 380 and 30 come from the data file unchanged.
                FileResultConverter.FileResultSystemParameterConver(adapter, system, s.OperationLogger, OperationLogSenderCode.PC, false);
                FileResultConverter.FileResultChannelParameterConver(adapter, channel, system.TempUnit, s.OperationLogger, OperationLogSenderCode.PC, false);
                Assert.Equal((420, true, 15, 380, VacuumMode.TIMER, true, 30),
                    (channel.Channel3Preset4, channel.IsChannel3Preset4Enabled, channel.Channel1SleepActiveTime, channel.Channel2SettingTemp,
                     system.VacuumMode, system.IsReadyAlarmEnabled, system.AutoShutOffActiveTime));
                Assert.Contains("Ch3,Preset4 Temp=0420C PC", s.OperationLog);
                Assert.Contains("Vacuum Mode=TIMER PC", s.OperationLog);
            }
        }

        [Fact]
        public void AutoCalibrationReadings_FollowTheStationsNotices()
        {
            // Every status reply says something changed (sub status FF); the notices alternate
            // between a measured temperature and a leak voltage on channel 1.
            var dataFile = Station.DataFileWith("0000 - 0", "0000/FF - 0", "0800 - 0 \\x00\\x02 01", "0800 - 0 \\x05\\x01 01\n0800 - 0 \\x05\\x02 01");
            // Runs until both kinds of notice have reached Modify.
            using (var s = new Station(dataFile).Run(x => x.Modify.MeasurementTemperature != null && x.Modify.LeakVolt != null))
            {
                Assert.Equal(("0352C", "0.52", ChannelStatus.CH1), (s.Modify.MeasurementTemperature, s.Modify.LeakVolt, s.Modify.MeasureChannel));
                Assert.Contains("AutoCal Measure Temp=0352C Station", s.OperationLog);
                // The offset the calibration found is written and logged as such.
                s.Channel.Channel1TempOffset = 4;
                s.Channel.SetAutoCalibChannelParameter(s.Channel);
                Assert.Contains("\r\nChannel1TempOffset= 004C\r\n", s.StationFiles());
                Assert.Contains("AutoCal Ch1,Temp Offset= 004C PC", s.OperationLog);
            }
        }

        [Fact]
        public void StationError_ReachesItsChannel()
        {
            // The grip id of channel 3 is answered with "an error occurred"; FFFF names it.
            var dataFile = Station.DataFileWith("0003 3033", "0003/80 3033", "FFFF - 0 00\\x00", "FFFF - 0 03SENSOR_ERR");
            // Runs until the error has reached channel 3's status.
            using (var s = new Station(dataFile).Run(x => x.Status.Channel3ErrorStatus == ErrorStatus.SENSOR))
            {
                // Channel 3's operation status becomes NO_TIP, while channel 1's grip ID is still
                // read normally.
                Assert.Equal((ErrorStatus.SENSOR, ChannelOperationStatusCode.NO_TIP, "T1-B001"),
                    (s.Status.Channel3ErrorStatus, s.Status.Channel3OperationStatus, s.Status.Channel1GripId));
                Assert.NotEqual(ErrorStatus.SENSOR, s.Status.Channel1ErrorStatus);
                Assert.Contains("STATION-01 Ch3,SENSOR_ERR Station", s.OperationLog);
            }
        }

        [Fact]
        public void StationError_AfterACleanPoll_IsApplied()
        {
            // Of three sensor reads the third reports an error, so polls without error come first.
            var first = Station.DataLine("0202 303101");
            // The matched line is replaced by three copies of itself, with only the third altered,
            // so the first two sensor reads succeed.
            var dataFile = Station.DataFileWith(first, first + "\n" + first + "\n" + first.Replace("0202 ", "0202/80 "),
                "FFFF - 0 00\\x00", "FFFF - 0 02SENSOR_ERR");
            using (var s = new Station(dataFile).Run(x => x.Status.Channel2ErrorStatus == ErrorStatus.SENSOR))
            {
                Assert.Contains("STATION-01 Ch2,SENSOR_ERR Station", s.OperationLog);
                Assert.Equal(ErrorStatus.SENSOR, s.Status.Channel2ErrorStatus);
            }
        }

        [Fact]
        public void UnknownStationError_IsNotShownAsNotConnected()
        {
            var dataFile = Station.DataFileWith("0003 3031", "0003/80 3031", "FFFF - 0 00\\x00", "FFFF - 0 01OVERHEAT_ERR");
            // Waits for the log entry, then gives the error status up to 3 s to settle at NONE.
            using (var s = new Station(dataFile).Run(x => x.OperationLog.Contains("Ch1,OVERHEAT_ERR Station")))
            {
                s.WaitFor(x => x.Status.Channel1ErrorStatus == ErrorStatus.NONE, 3);
                Assert.Equal(ErrorStatus.NONE, s.Status.Channel1ErrorStatus);
            }
        }

        [Fact]
        public void MissingSensorBlock_FailsTheRead()
        {
            // Each pair replaces a data line and its newline with nothing, so one block is
            // missing. Run is never called: the adapter reads directly, and Dispose skips the join
            // because _worker is null.
            var dataFile = Station.DataFileWith(Station.DataLine("0202 - 0 010353") + "\n", "", Station.DataLine("0202 - 0 010356") + "\n", "");
            using (var s = new Station(dataFile))
            {
                var adapter = FxCommunicatorAdapter.Create(s.Fx, s.Logger, s.OperationLogger);
                Assert.Throws<MainStatusErrorException>(() => adapter.GetAllSensorTemperature());
            }
        }
    }
}
