/*
 * Drives a device over a serial port. Create opens the port at 115200 baud, 8 data bits, no
 * parity, one stop bit and no handshake, using one timeout for both reads and writes. SendCmd
 * clears pending input, builds a frame with CommandBytesCreator and writes it. GetResponse then
 * reads bytes until it finds the end of a frame. Both directions are logged as spaced hex. Call
 * SendCmd and then GetResponse, because the next SendCmd throws away any reply that has not been
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication
{
    public sealed class DeviceCommunicator : IDeviceCommunicator, IDisposable
    {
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
                // If Open throws an IOException, the empty using block disposes the port before
                // the exception is rethrown, so no half-opened port is left behind.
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

        public string ConnectedPort()
        {
            return _serialPort.PortName;
        }

        public void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes)
        {
            // Dropping stale input first means GetResponse reads only bytes that arrive after this
            // command.
            _serialPort.DiscardInBuffer();

            var writeBytes = CommandBytesCreator.CreateCommandBytes(commandCode, subCommand, dataBytes);
            _serialPort.Write(writeBytes, 0, writeBytes.Length);
            Log("W", writeBytes);
        }

        private IEnumerable<byte> ReadBytes()
        {
            var cntBytes = 0;
            var dataBytesSize = 0;

            for (;;)
            {
                // 応答データ部のサイズが取れたときに、終端までのサイズを求める
                // 厳密に取得したいときは、この分のバイトが一度に取得できるまで待つのも良いかも
                // ただ、うまく取れていないことはあまり想定していないので省略
                var b = (byte)_serialPort.ReadByte();
                // The byte at index 4 is taken as the data length and feeds the end-of-frame
                // calculation below.
                if (cntBytes == 4) dataBytesSize = b;

                yield return b;

                // Example: with a length byte of 3, tailBytes is 5 + 3 + 2 - 1 = 9. An ETX at
                // index 9 or later ends the read. An ETX at an earlier index falls inside the
                // header or data, so it is yielded and reading goes on.
                var tailBytes = 5 + dataBytesSize + 2 - 1; // 終端から2つ目のbyte  byteCmd(1), SubCmd(2), DataSize(2), DataBytes(n)
                if (b == (byte)ControlCharacter.ETX && cntBytes >= tailBytes) yield break;

                cntBytes++;
            }
        }
        
        public byte[] GetResponse()
        {
            // ToArray drives the iterator to the end. If ReadByte times out, the exception leaves
            // this method before anything is logged.
            var ret = ReadBytes().ToArray();
            Log("R", ret);
            return ret;
        }
        
        private void Log(string sendReceive, byte[] bytes)
        {
            _logger.Debug(sendReceive + " " + BitConverter.ToString(bytes).Replace("-", " "));
        }

        public void Dispose()
        {
            // The empty using block disposes the port that Create opened.
            using (_serialPort) { }
        }
    }
}
