/*
 * Talks to the station over a serial port opened at 115200 baud, 8 data bits, no parity, one stop
 * bit and no handshake. SendCmd clears pending input, frames the command with CommandBytesCreator
 * and writes it. GetResponse then reads one frame byte by byte until its ETX. Both directions are
 * logged in hex at Debug level. A port that fails to open is disposed before the IOException is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using FX973_DeviceCommunication.Interface;

namespace FX973_DeviceCommunication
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
                WriteTimeout = readTimeout,
            };

            try
            {
                serialPort.Open();
            }
            catch (System.IO.IOException)
            {
                using (serialPort)
                {
                }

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
            // Discarding leftover input first stops a stale reply from being read as the answer to
            // this command.
            _serialPort.DiscardInBuffer();

            var sendCommand = CommandBytesCreator.CreateCommandBytes(commandCode, subCommand, dataBytes);

            _serialPort.Write(sendCommand, 0, sendCommand.Length);
            Log("W", sendCommand);
        }

        private IEnumerable<byte> ReadBytes()
        {
            var cntBytes = 0;
            var dataBytesSize = 0;

            while (true)
            {
                // ReadByte blocks until a byte arrives or ReadTimeout expires, and on timeout it
                // throws out of GetResponse.
                var receiveData = (byte)_serialPort.ReadByte();

                if (cntBytes == 4)
                {
                    // データ長は4byte目に来る（0byte目からカウント）
                    dataBytesSize = receiveData;
                }

                yield return receiveData;

                // ヘッダー5byte + データ長 + チェックサム2byte
                var maxCnt = 5 + dataBytesSize + 2 - 1;

                if (receiveData == 0x03 && cntBytes >= maxCnt)
                {
                    // ETXが受信できたら受信終了
                    yield break;
                }

                cntBytes++;
            }
        }

        public byte[] GetResponse()
        {
            // ToArray runs the lazy ReadBytes iterator, so the whole frame is read here, before it
            // is logged.
            var bytes = ReadBytes().ToArray();
            Log("R", bytes);
            return bytes;
        }

        private void Log(string sendReceive, byte[] bytes)
        {
            // Bytes are logged as space-separated hex pairs, prefixed W for sent and R for
            // received.
            _logger.Debug($"{sendReceive} {BitConverter.ToString(bytes).Replace("-", " ")}");
        }

        public void Dispose()
        {
            using (_serialPort)
            {
            }
        }
    }
}
