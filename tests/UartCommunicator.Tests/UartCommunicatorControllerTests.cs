using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MonoSerialEvents;
using TestShared;
using UartCommunicator.Data;
using UartCommunicator.Definitions;
using Xunit;

namespace UartCommunicator.Tests
{
    public class UartCommunicatorControllerTests
    {
        [Fact]
        public void SendsAndPassesTheReplyOn()
        {
            using (var line = new VirtualLine("fg101b"))
            {
                var received = new List<byte>();
                var controller = new UartCommunicatorController(new UartSettings { PortName = line.Port }, new TimeoutSettings());
                SerialEventPump.Attach(controller);
                controller.DataReceived += data => { lock (received) received.AddRange(data); };
                controller.Send(new List<byte> { 0x02, 0x10, 0x00, 0x00, 0x00, 0x10, 0x03 });
                for (var i = 0; i < 100 && received.Count < 9; i++) Thread.Sleep(20);
                controller.Close();
                Assert.Equal(new byte[] { 0x02, 0x11, 0x00, 0x00, 0x02, 0x00, 0x00, 0x13, 0x03 }, received.ToArray());
            }
        }
    }
}
