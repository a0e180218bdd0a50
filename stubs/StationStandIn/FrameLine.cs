// Part of the device stand-in: reads and writes the frames 02 | CMD | SUB(2) | LEN | DATA | SUM | 03.
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace StationStandIn
{
    internal sealed class Frame
    {
        public byte Command;
        public byte[] Sub;
        public byte[] Data;
        public bool ChecksumOk;
        public bool EtxOk;
    }

    internal sealed class FrameLine
    {
        private readonly SerialPort _port;
        private readonly object _writeLock = new object();

        public FrameLine(SerialPort port)
        {
            _port = port;
        }

        public Frame Read()
        {
            while (_port.ReadByte() != 0x02)
            {
            }
            var header = ReadBytes(4);
            var data = ReadBytes(header[3]);
            var sum = (byte)_port.ReadByte();
            var etx = (byte)_port.ReadByte();
            return new Frame
            {
                Command = header[0],
                Sub = new[] { header[1], header[2] },
                Data = data,
                ChecksumOk = sum == Sum(header.Concat(data)),
                EtxOk = etx == 0x03,
            };
        }

        public void Write(byte command, byte[] sub, IEnumerable<byte> data)
        {
            var body = new List<byte> { command };
            body.AddRange(sub);
            var payload = data.ToArray();
            body.Add((byte)payload.Length);
            body.AddRange(payload);
            var frame = new List<byte> { 0x02 };
            frame.AddRange(body);
            frame.Add(Sum(body));
            frame.Add(0x03);
            lock (_writeLock)
            {
                _port.Write(frame.ToArray(), 0, frame.Count);
            }
        }

        private byte[] ReadBytes(int count)
        {
            var bytes = new byte[count];
            for (var i = 0; i < count; i++)
            {
                bytes[i] = (byte)_port.ReadByte();
            }
            return bytes;
        }

        private static byte Sum(IEnumerable<byte> bytes)
        {
            return (byte)bytes.Sum(x => x);
        }
    }
}
