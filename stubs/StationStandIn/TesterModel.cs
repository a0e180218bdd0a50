// Part of the device stand-in: the FG101B tester. It answers Status (10 00 00), Id (54 00 01),
// StartStop (98 06 01) and ChangeMode (98 06 10) with the response bit set, and while started
// pushes a measurement frame of the selected mode (88 05 01/02/03) at the data file's interval.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace StationStandIn
{
    internal sealed class TesterModel
    {
        private const byte Ok = 0x00, ComNotFound = 0xA1, ScomInvalid = 0xA2, DataInvalid = 0xA3,
            CheckSumErr = 0xA4, ComFormInvalid = 0xAF;

        private readonly FrameLine _line;
        private readonly Dictionary<string, string[]> _data = new Dictionary<string, string[]>();
        private readonly string[] _modeNames = { null, "Temp", "LeakVolt", "TipEarthRes" };
        private volatile int _mode = 1;
        private volatile bool _started;

        public TesterModel(FrameLine line, IEnumerable<string> dataLines)
        {
            _line = line;
            foreach (var text in dataLines.Where(x => x.Trim().Length > 0 && !x.StartsWith("#")))
            {
                var fields = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                _data[fields[0]] = fields.Skip(1).ToArray();
            }
        }

        public void Run()
        {
            new Thread(Push) { IsBackground = true }.Start();
            while (true)
            {
                var frame = _line.Read();
                var sub = frame.Sub[0] << 8 | frame.Sub[1];
                byte status = Ok;
                IEnumerable<byte> data = new byte[0];
                if (!frame.EtxOk)
                {
                    status = ComFormInvalid;
                }
                else if (!frame.ChecksumOk)
                {
                    status = CheckSumErr;
                }
                else if (frame.Command == 0x10)
                {
                    status = sub == 0x0000 ? Ok : ScomInvalid;
                }
                else if (frame.Command == 0x54)
                {
                    status = sub == 0x0001 ? Ok : ScomInvalid;
                    if (status == Ok)
                    {
                        data = Encoding.ASCII.GetBytes(_data["id"][0].PadRight(12) + _data["version"][0]);
                    }
                }
                else if (frame.Command == 0x98 && sub == 0x0601)
                {
                    status = StartStop(frame.Data);
                }
                else if (frame.Command == 0x98 && sub == 0x0610)
                {
                    status = ChangeMode(frame.Data);
                }
                else
                {
                    status = frame.Command == 0x98 ? ScomInvalid : ComNotFound;
                }
                _line.Write((byte)(frame.Command + 1), frame.Sub, new byte[] { status, 0x00 }.Concat(data));
            }
        }

        private byte StartStop(byte[] data)
        {
            if (data.Length != 1 || (data[0] != 0xFF && data[0] != 0x00))
            {
                return DataInvalid;
            }
            _started = data[0] == 0xFF;
            return Ok;
        }

        private byte ChangeMode(byte[] data)
        {
            // One byte: the method (10 MaxHold, 20 Auto) plus the mode (01 Temp, 02 LeakVolt, 03 TipEarthRes).
            if (data.Length != 1 || (data[0] & 0xF0) != 0x10 && (data[0] & 0xF0) != 0x20
                || (data[0] & 0x0F) < 1 || (data[0] & 0x0F) > 3)
            {
                return DataInvalid;
            }
            _mode = data[0] & 0x0F;
            return Ok;
        }

        private void Push()
        {
            var next = new int[4];
            var interval = int.Parse(_data["interval"][0]);
            while (true)
            {
                Thread.Sleep(interval);
                if (!_started)
                {
                    continue;
                }
                var mode = _mode;
                var values = _data[_modeNames[mode]];
                var value = values[next[mode]++ % values.Length];
                _line.Write(0x88, new byte[] { 0x05, (byte)mode }, Encoding.ASCII.GetBytes(value));
            }
        }
    }
}
