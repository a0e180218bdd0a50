/*
 * Checks CommandDataController in both directions. CreateSendData must turn a CommandData into the
 * exact frame STX, command, two sub bytes, length, data, checksum, ETX. ParseReceivedData must
 * rebuild CommandData from received bytes and report it through ParseCompleted once the closing
 * byte arrives, even over several chunks. Frames that fail a check, carry an error status or stall
 * surface only as one late event after TimeoutSettings.ParseTimeout, so those tests shorten the
 * timeout and sleep past it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FG101B_CommandDataManager.Commands;
using FG101B_CommandDataManager.Data;
using FG101B_CommandDataManager.Definitions;
using FG101B_CommandDataManager.Interface;
using Xunit;

namespace FG101B_CommandDataManager.Tests
{
    public class CommandDataControllerTests
    {
        private static List<byte> Frame(params byte[] bytes) => bytes.ToList();

        /// <summary>
        /// Each checksum is the low byte of the sum from command to last data byte. For example,
        /// StartStop gives 0x98+0x06+0x01+0x01+0xFF = 0x19F, so 0x9F. Start is sent as the single
        /// data byte 0xFF, and Auto with LeakVolt as 0x22.
        /// </summary>
        public static IEnumerable<object[]> Requests => new List<object[]>
        {
            new object[] { CommandType.Status, new CommandStatus(), Frame(0x02, 0x10, 0x00, 0x00, 0x00, 0x10, 0x03) },
            new object[] { CommandType.Id, new CommandId(), Frame(0x02, 0x54, 0x00, 0x01, 0x00, 0x55, 0x03) },
            new object[] { CommandType.MeasTemp, new CommandMeasTemp(), Frame(0x02, 0x88, 0x05, 0x01, 0x00, 0x8E, 0x03) },
            new object[] { CommandType.LeakVolt, new CommandLeakVolt(), Frame(0x02, 0x88, 0x05, 0x02, 0x00, 0x8F, 0x03) },
            new object[] { CommandType.TipEarthRes, new CommandTipEarthRes(), Frame(0x02, 0x88, 0x05, 0x03, 0x00, 0x90, 0x03) },
            new object[] { CommandType.StartStop, new CommandStartStop { SequenceRequestType = SequenceRequestType.Start },
                Frame(0x02, 0x98, 0x06, 0x01, 0x01, 0xFF, 0x9F, 0x03) },
            new object[] { CommandType.ChangeMode, new CommandChangeMode { CalibrationMethod = CalibrationMethod.Auto, CalibrationMode = CalibrationMode.LeakVolt },
                Frame(0x02, 0x98, 0x06, 0x10, 0x01, 0x22, 0xD1, 0x03) },
        };

        [Theory]
        [MemberData(nameof(Requests))]
        public void BuildsTheRequestFrameOfEachCommand(CommandType type, object payload, List<byte> expected)
        {
            var controller = new CommandDataController(new TimeoutSettings());
            Assert.Equal(expected, controller.CreateSendData(new CommandData { CommandType = type, Payload = payload }));
        }

        /// <summary>
        /// A reply sets the command's low bit, so 0x98 becomes 0x99, and puts the main and sub
        /// status ahead of the payload. That makes the length 3: OK 0x00, Busy 0x08, Stop 0x00. The
        /// checksum is 0x99+0x06+0x01+0x03+0x00+0x08+0x00 = 0xAB.
        /// </summary>
        [Fact]
        public void BuildsAReplyWithTheResponseBitAndTheStatusPair()
        {
            var controller = new CommandDataController(new TimeoutSettings());
            var payload = new CommandStartStop { MainStatus = MainStatusType.OK, SubStatus = SubStatusType.Busy, SequenceRequestType = SequenceRequestType.Stop };
            var frame = controller.CreateSendData(new CommandData { CommandType = CommandType.StartStop, IsResponseData = true, Payload = payload });
            Assert.Equal(Frame(0x02, 0x99, 0x06, 0x01, 0x03, 0x00, 0x08, 0x00, 0xAB, 0x03), frame);
        }

        private sealed class Parsed
        {
            public CommandType Type;
            public bool IsResponse;
            public object Payload;
            public MainStatusType? Status;
        }

        /// <summary>
        /// Subscribes before feeding the chunks in order and returns the live list, so events
        /// raised later by the parse timeout still land in it. Status stays null when the payload
        /// is not a CommandCommon.
        /// </summary>
        private static List<Parsed> Parse(CommandDataController controller, params List<byte>[] chunks)
        {
            var parsed = new List<Parsed>();
            controller.ParseCompleted += data => parsed.Add(new Parsed
            {
                Type = data.CommandType,
                IsResponse = data.IsResponseData,
                Payload = data.Payload,
                Status = (data.Payload as Commands.Common.CommandCommon)?.MainStatus,
            });
            foreach (var chunk in chunks)
            {
                controller.ParseReceivedData(chunk);
            }
            return parsed;
        }

        [Fact]
        public void CollectsChunksIntoOneMeasurementFrame()
        {
            // The frame is split inside the sub pair and inside the data, and only the third
            // chunk, ending in ETX, completes it. The text 0350 must come out as the number 350.
            var parsed = Parse(new CommandDataController(new TimeoutSettings()),
                Frame(0x02, 0x88, 0x05), Frame(0x01, 0x04, 0x30, 0x33), Frame(0x35, 0x30, 0x5A, 0x03));
            Assert.Single(parsed);
            Assert.Equal(CommandType.MeasTemp, parsed[0].Type);
            Assert.False(parsed[0].IsResponse);
            Assert.Equal(350, ((ICommandMeasTemp)parsed[0].Payload).MeasureTemp);
        }

        [Fact]
        public void ParsesTheIdAndVersionReply()
        {
            var data = new List<byte> { 0x00, 0x00 };
            data.AddRange(System.Text.Encoding.ASCII.GetBytes("FG0001      0102"));
            var frame = new List<byte>();
            frame.AddRange(new byte[] { 0x02, 0x55, 0x00, 0x01, (byte)data.Count });
            frame.AddRange(data);
            // The checksum sums every byte after the STX, truncated to one byte: 0x55, 0x00, 0x01,
            // the length 18 and the 18 data bytes.
            frame.Add((byte)frame.Skip(1).Sum(x => x));
            frame.Add(0x03);
            var parsed = Parse(new CommandDataController(new TimeoutSettings()), frame);
            // The data holds the status pair, then the id padded to 12 characters, then the
            // version. The id is expected without its padding.
            var id = (ICommandId)parsed.Single().Payload;
            Assert.True(parsed[0].IsResponse);
            Assert.Equal("FG0001", id.Id);
            Assert.Equal("0102", id.Version);
        }

        [Fact]
        public void ParsesLeakVoltageAndTipEarthResistance()
        {
            var parsed = Parse(new CommandDataController(new TimeoutSettings()),
                Frame(0x02, 0x88, 0x05, 0x02, 0x04, 0x30, 0x2E, 0x38, 0x32, 0x5B, 0x03),
                Frame(0x02, 0x88, 0x05, 0x03, 0x04, 0x31, 0x2E, 0x32, 0x30, 0x55, 0x03));
            Assert.Equal("0.82", ((ICommandLeakVolt)parsed[0].Payload).LeakVolt);
            Assert.Equal("1.20", ((ICommandTipEarthRes)parsed[1].Payload).TipEarthRes);
        }

        [Fact]
        public void ReportsAFrameThatFailsItsChecksEachAfterTheParseTimeout()
        {
            // The first two frames differ from a good measurement in one byte each: checksum 0x5B
            // where 0x5A is due, and ETX 0x04. The third is a well-formed reply whose main status
            // 0xA3 must come out as DataInvalid.
            var badChecksum = Frame(0x02, 0x88, 0x05, 0x01, 0x04, 0x30, 0x33, 0x35, 0x30, 0x5B, 0x03);
            var badEtx = Frame(0x02, 0x88, 0x05, 0x01, 0x04, 0x30, 0x33, 0x35, 0x30, 0x5A, 0x04);
            var errorStatus = Frame(0x02, 0x99, 0x06, 0x01, 0x02, 0xA3, 0x80, 0xC5, 0x03);
            var expected = new[] { MainStatusType.CheckSumErr, MainStatusType.ComFormInvalid, MainStatusType.DataInvalid };
            var frames = new[] { badChecksum, badEtx, errorStatus };
            for (var i = 0; i < frames.Length; i++)
            {
                // A fresh controller per frame keeps one frame's late event out of the next count.
                // The 400 ms sleep leaves margin over the 100 ms timeout, and Single demands
                // exactly one report.
                var controller = new CommandDataController(new TimeoutSettings { ParseTimeout = 100 });
                var parsed = Parse(controller, frames[i]);
                Assert.Empty(parsed);
                Thread.Sleep(400);
                Assert.Equal(expected[i], parsed.Single().Status);
            }
        }

        [Fact]
        public void ReportsAStalledOrMissingFrameAsUnknownAfterTheParseTimeout()
        {
            var controller = new CommandDataController(new TimeoutSettings { ParseTimeout = 100 });
            // The frame stops after its command byte, and a null chunk follows, which must neither
            // throw nor report at once. After the timeout, one Unknown event without payload is
            // expected.
            var parsed = Parse(controller, Frame(0x02, 0x10), null);
            Assert.Empty(parsed);
            Thread.Sleep(400);
            Assert.Equal(CommandType.Unknown, parsed.Single().Type);
            Assert.Null(parsed[0].Payload);
        }
    }
}
