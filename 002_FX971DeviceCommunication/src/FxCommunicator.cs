using System;
using System.Linq;
using System.Text;
using FX971_DeviceCommunication.CodeDefinitions;
using FX971_DeviceCommunication.Interface;
using FX971_DeviceCommunication.Results;

namespace FX971_DeviceCommunication
{
    /// <summary>
    /// Station queries over the link: builds the command code, the two-byte level-1 address and
    /// the data bytes, and checks each reply frame.
    /// </summary>
    public class FxCommunicator
    {
        private readonly IDeviceCommunicator _communicator;

        public FxCommunicator(IDeviceCommunicator deviceCommunicator)
        {
            _communicator = deviceCommunicator;
        }

        /// <summary>
        /// A send and the read of its reply happen under one lock, so a second thread can never
        /// take another command's response.
        /// </summary>
        private byte[] SendReceive(FxCommandCode commandCode, byte[] subCommand, byte[] dataBytes)
        {
            lock (this)
            {
                _communicator.SendCmd(new[] { (byte)commandCode }, subCommand, dataBytes);
                var response = _communicator.GetResponse();
                ValidityChecker.ValidityCheck(commandCode, response);
                return response;
            }
        }

        /// <summary>
        /// The file type name is sent, followed by two zero bytes; each call returns the next block.
        /// </summary>
        public FileResult GetFile(FileTypeCode fileType)
        {
            byte[] level1Addr = new byte[] { 0x04, 0x01 };
            byte[] data = Encoding.ASCII
                .GetBytes(fileType.ToString())
                .Concat(new byte[] { 0x00, 0x00 })
                .ToArray();
            return FileResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        /// <summary>
        /// Sends the name, a zero byte, the 4-byte big-endian total size (only when fileSize is not
        /// 0, i.e. on the first block) and the block's text.
        /// </summary>
        public StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize)
        {
            byte[] level1Addr = new byte[] { 0x04, 0x01 };
            byte[] name = Encoding.ASCII.GetBytes(fileType.ToString());
            byte[] data = Encoding.ASCII.GetBytes(fileData);
            byte[] size = new byte[0];

            if (fileSize != 0)
            {
                size = BitConverter.GetBytes(fileSize);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(size);
                }
            }

            var requestData = name.Concat(new byte[] { 0x00 }).Concat(size).Concat(data).ToArray();
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, level1Addr, requestData));
        }
    }
}
