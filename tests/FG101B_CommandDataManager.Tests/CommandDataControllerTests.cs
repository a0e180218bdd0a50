using System.Collections.Generic;
using FG101B_CommandDataManager;
using FG101B_CommandDataManager.Commands;
using FG101B_CommandDataManager.Data;
using FG101B_CommandDataManager.Definitions;
using Xunit;

namespace FG101B_CommandDataManager.Tests
{
    public class CommandDataControllerTests
    {
        [Fact]
        public void StatusRequestFrame()
        {
            var controller = new CommandDataController(new TimeoutSettings());
            var frame = controller.CreateSendData(new CommandData { CommandType = CommandType.Status, Payload = new CommandStatus() });
            Assert.Equal(new List<byte> { 0x02, 0x10, 0x00, 0x00, 0x00, 0x10, 0x03 }, frame);
        }
    }
}
