// The FR850 library's jobs through MainProc, as its caller joins it, against the station stand-in.
using System;
using System.Linq;
using System.Text;
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Example;
using FR850_DeviceCommunication.Exceptions;
using Xunit;

namespace FR850_DeviceCommunication.Tests
{
    /// <summary>
    /// Each test wraps its Station in using, so the loop is cancelled and joined and the logs are
    /// removed even when an assertion fails.
    /// </summary>
    public class StationTests
    {
        [Fact]
        public void Connect_PollsStatusIdTemperaturesAndSettings()
        {
            // Run returns once the temperature list and grip id have arrived, or after 15 s.
            using (var s = new Station().Run(Station.Polled))
            {
                Assert.Equal((OperationStatusCode.RUN, ChannelOperationStatusCode.RUN, "STATION-01", "1.00", ErrorStatus.NONE),
                    (s.Status.OperationStatus, s.Status.ChannelOperationStatus, s.Status.Id, s.Status.StationVersionInfo, s.Status.LastErrorStatus));
                Assert.Equal(new[] { "0352C", "0348C", "0351C", "0349C", "0350C", "0347C", "0353C", "0350C" }, s.Temperatures.TemperatureList);
                Assert.Equal(("N2-L008", "00500"), (s.Modify.GripId, s.Modify.TemperatureUpdateInterval));
                Assert.Equal((350, 50, 30, true, LockStatus.Unlock, TempUnit.C),
                    (s.Channel.SettingTemp, s.Channel.Flow, s.System.AutoShutOffActiveTime,
                     s.System.IsOperateStatusTransitBuzzerEnabled, s.System.PasswordLock, s.System.TempUnit));
                // WaitFor retries for up to 15 s, where a single read of the log would get only
                // one chance to find the start entry.
                Assert.True(s.WaitFor(x => x.OperationLog.Contains("STATION-01 Operation Start Station")));
                Assert.Contains(" Connection\r\n", s.OperationLog);
            }
        }

        [Fact]
        public void SetId_IsWrittenAndReadBack()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                s.Status.SetIndividualId("BENCH-7");
                // The value is checked twice: in the notify object, and by a fresh GetId through
                // Fx.
                Assert.Equal(("BENCH-7", "BENCH-7"), (s.Status.Id, s.Fx.GetId().IndividualId));
                Assert.Contains("Station ID=BENCH-7", s.OperationLog);
            }
        }

        [Fact]
        public void SelectPreset_IsWrittenAndLogged()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // The preset is given as the string "3" and read back from the station as the
                // number 3.
                s.Channel.SetPreset("3");
                Assert.Equal(3, s.Fx.GetOperationPreset().OperationPresetNumber);
                Assert.Contains("STATION-01 Ch1,Operate Preset=3 PC", s.OperationLog);
            }
        }

        [Fact]
        public void StartAndCoolMode_ReachTheStation()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // The mode change goes through the notify object, and the station's state is then
                // checked with a raw exchange below.
                s.Status.ChangeMode(ChangeModeCode.COOLING);
                byte[] reply;
                // The send and read are done while holding s.Fx's lock, so they are kept as one
                // pair against any code that locks the same object.
                lock (s.Fx)
                {
                    s.Device.SendCmd(new byte[] { 0x54 }, new byte[] { 0x06, 0x10 }, new byte[0]);
                    reply = s.Device.GetResponse();
                }
                // Reply bytes 7 to 14 are read as ASCII. The mode name is padded to eight
                // characters, hence the trailing space.
                Assert.Equal("COOLING ", Encoding.ASCII.GetString(reply, 7, 8));
                Assert.Contains("Operation Cooling PC", s.OperationLog);
                s.Status.ChangeMode(ChangeModeCode.RUN);
                Assert.Contains("Operation Start PC", s.OperationLog);
            }
        }

        [Fact]
        public void ChannelAndSystemSettings_AreWrittenAndReadBack()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                s.Channel.SettingTemp = 380;
                s.Channel.TempOffset = -5;
                // Each parameter object is passed to its own setter, so the values set just above
                // are what gets written.
                s.Channel.SetChannelParameter(s.Channel);
                s.System.AutoShutOffActiveTime = 45;
                s.System.IsOperateStatusTransitBuzzerEnabled = false;
                s.System.SetSystemParameter(s.System);

                // A second adapter over the same Fx reads into fresh objects, so the check cannot
                // pass on the in-memory values alone.
                var adapter = FxCommunicatorAdapter.Create(s.Fx, s.Logger, s.OperationLogger);
                var system = new SystemParameter();
                var channel = new ChannelParameter();
                FileResultConverter.FileResultSystemParameterConver(adapter, system, s.OperationLogger, OperationLogSenderCode.PC, false);
                // The system parameters are read first, because their TempUnit is passed to the
                // channel read.
                FileResultConverter.FileResultChannelParameterConver(adapter, channel, system.TempUnit, s.OperationLogger, OperationLogSenderCode.PC, false);
                // Flow 50 and IsErrorAlarmEnabled true were not changed. They show that the writes
                // kept the other settings.
                Assert.Equal((380, -5, 50, 45, false, true),
                    (channel.SettingTemp, channel.TempOffset, channel.Flow, system.AutoShutOffActiveTime,
                     system.IsOperateStatusTransitBuzzerEnabled, system.IsErrorAlarmEnabled));
                var log = s.OperationLog;
                Assert.Contains("Ch1,Setting Temp=0380C PC", log);
                Assert.Contains("Ch1,Temp Offset=-005C PC", log);
                Assert.Contains("Operation Status Transit Buzzer=OFF PC", log);
            }
        }

        [Fact]
        public void AutoCalibrationReading_IsFetchedWhenTheStationReportsIt()
        {
            // The operation status reply says something changed (sub status FF); 0800 names the measured temperature.
            var dataFile = Station.DataFileWith("0000 -", "0000/FF -", "0800 - 0 \\x04\\x01Sys", "0800 - 0 \\x05\\x01");
            // The test waits until the loop has stored a measurement temperature.
            using (var s = new Station(dataFile).Run(x => x.Modify.MeasurementTemperature != null))
            {
                Assert.Equal("0352C", s.Modify.MeasurementTemperature);
                Assert.Contains("STATION-01 AutoCal Measure Temp=0352C Station", s.OperationLog);
            }
        }

        [Fact]
        public void StationErrorStatus_ReachesTheCallerAndTheLog()
        {
            // The channel status reply reports an error (sub status 80); the library asks FFFF which one.
            var dataFile = Station.DataFileWith("0002 3031", "0002/80 3031", "01NONE    ", "01SENSOR_ERR");
            using (var s = new Station(dataFile).Run(x => x.Status.LastErrorStatus == ErrorStatus.SENSOR))
            {
                Assert.Equal(ErrorStatus.SENSOR, s.Status.LastErrorStatus);
                Assert.Contains("STATION-01 SENSOR_ERR Station", s.OperationLog);
                // Stopped stays null, so a station error does not end the loop.
                Assert.Null(s.Stopped);
            }
        }

        [Fact]
        public void SettingsFileValueOutOfRange_StopsTheConnect()
        {
            // The leading newline restricts the replacement to a line that starts with "Flow=050".
            // With x => false, Run waits until the worker exits or 15 s pass.
            using (var s = new Station(Station.DataFileWith("\nFlow=050", "\nFlow=200")).Run(x => false))
            {
                // IsType matches the exact type, so the loop must fail with a plain Exception.
                Assert.IsType<Exception>(s.Stopped);
                // The test itself never cancels before Dispose, so the loop requests cancellation
                // on this failure.
                Assert.True(s.Cancel.IsCancellationRequested);
            }
        }

        [Fact]
        public void Disconnect_EndsTheLoop()
        {
            using (var s = new Station().Run(Station.Polled))
            {
                // Cutting the line must end the loop. WaitFor gets 30 s here instead of the
                // default 15.
                s.Line.Disconnect();
                Assert.True(s.WaitFor(x => x.Stopped != null, 30));
                Assert.IsType<DisconnectException>(s.Stopped);
                Assert.Equal(ErrorStatus.NOT_CONNECT, s.Status.LastErrorStatus);
                Assert.True(s.Cancel.IsCancellationRequested);
            }
        }
    }
}
