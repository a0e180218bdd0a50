using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using FX971_DeviceCommunication.Interface;

namespace FX971_DeviceCommunication
{
    public sealed class DeviceCommunicator : IDeviceCommunicator, IDisposable {
        private readonly SerialPort _serialPort;
        private readonly IDeviceCommunicationLogger _logger;

        public static DeviceCommunicator Create(IDeviceCommunicationLogger logger, string comPort, int timeout)
        {
            return new DeviceCommunicator(logger, CreateSerialPort(comPort, timeout));
        }

        private static SerialPort CreateSerialPort(string comPort, int readTimeout)
        {
            var serialPort = new SerialPort(comPort)
            {
                BaudRate = 115200,
                Parity = Parity.None,
                DataBits = 8,
                StopBits = StopBits.One,
                Handshake = Handshake.None,
                ReadTimeout = readTimeout,
                WriteTimeout = readTimeout
            };

            try
            {
                serialPort.Open();
            }
            catch (System.IO.IOException)
            {
                // The port is disposed before the exception is rethrown, so a port that failed to
                // open does not leave its handle behind.
                using (serialPort) { }
                throw;
            }

            return serialPort;
        }

        private DeviceCommunicator(IDeviceCommunicationLogger logger, SerialPort serialPort)
        {
            _logger = logger;
            _serialPort = serialPort;
        }

        public string ConnectedPort() { return _serialPort.PortName; }

        /// <summary>
        /// Send a command.
        /// </summary>
        public void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes)
        {
            // Leftover input is discarded first, so bytes from an earlier exchange are not read as
            // this command's response.
            _serialPort.DiscardInBuffer();

            var transferData = CommandBytesCreator.CreateCommandBytes(commandCode, subCommand, dataBytes);
            _serialPort.Write(transferData, 0, transferData.Length);
            Log("W", transferData);
        }

        /// <summary>
        /// In the serial port, a response message (byte []) of a command other than ReadFile is read.
        /// Timeout ReadByte method occurs according to the specifications of the device is used. 
        /// In handling exceptions because this exception occurs anyway use. 
        /// Incidentally, since read response message unknown, SerialPort.BytesToRead are not reliable. 
        /// DataBytes SerialPort.Read method of the response message when executing a non-length command Why TimeoutException can not use.
        /// Exception should be TimeoutException.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<byte> ReadBytes()
        {
            var cntBytes = 0;
            var dataBytesSize = 0;
            while (true)
            {
                // ReadByte blocks for at most ReadTimeout and then throws TimeoutException, which
                // ends the enumeration.
                var readByte = (byte) _serialPort.ReadByte();
                if (cntBytes == 4)
                {
                    dataBytesSize = readByte;
                }
                yield return readByte;
                // The byte at index 4 gives the data length. Reading stops at a byte equal to 3
                // once at least 5 + length + 2 bytes have been read. With a length of 2, a 3 at
                // index 8 or later ends the read after at least 9 bytes, and an earlier 3 does not
                // end it.
                if (readByte == 3 && cntBytes >= 5 + dataBytesSize + 2 - 1)
                {
                    break;
                }
                cntBytes++;
            }
        }

        /// <summary>
        /// Ensure the passed data from the device. Non-persistent.
        /// </summary>
        public byte[] GetResponse()
        {
            // ToArray drives ReadBytes to the end, so a timeout surfaces here and nothing is
            // logged for a partial read.
            var data = ReadBytes().ToArray();
            Log("R", data);
            return data;
        }

        private void Log(string sendReceive, byte[] bytes)
        {
            _logger.Debug(sendReceive + " " + BitConverter.ToString(bytes).Replace("-"," "));
        }

        public void Dispose()
        {
            // The port is disposed with an empty using block. Nothing guards against use after
            // Dispose.
            using (_serialPort) { }
        }
    }
}
