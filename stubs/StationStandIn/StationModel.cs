// Part of the device stand-in: a soldering station's side of the protocol (NOP 10, GET 54, PUT 98,
// the reply code is the command + 1). Every address answers what the data file, or a later PUT,
// stored for it; the settings files (address 04 01) are served and stored in 128-character blocks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace StationStandIn
{
    internal sealed class StationModel
    {
        private const byte Nop = 0x10, Get = 0x54, Put = 0x98;
        private const byte Ok = 0x00, ComNotFound = 0xA1, ScomInvalid = 0xA2, DataInvalid = 0xA3,
            CheckSumErr = 0xA4, ComFormInvalid = 0xAF;
        private const int BlockSize = 128;

        private sealed class Entry
        {
            public int Address;
            public byte SubStatus;
            public byte[] Selector;
            public int PutOffset;
            public List<byte> Reply;
        }

        private sealed class StoredFile
        {
            public string Text = "";
            public int ReadOffset;
            public int? PutSize;
            public StringBuilder PutText;
        }

        private readonly FrameLine _line;
        private readonly List<Entry> _entries = new List<Entry>();
        private readonly Dictionary<string, StoredFile> _files = new Dictionary<string, StoredFile>();

        public StationModel(FrameLine line, IEnumerable<string> dataLines)
        {
            _line = line;
            string fileName = null;
            var fileLines = new List<string>();
            foreach (var text in dataLines)
            {
                if (fileName != null)
                {
                    if (text == "[end]")
                    {
                        _files[fileName] = new StoredFile { Text = string.Join("\r\n", fileLines) };
                        fileName = null;
                        fileLines.Clear();
                    }
                    else
                    {
                        fileLines.Add(text);
                    }
                    continue;
                }
                if (text.Trim().Length == 0 || text.StartsWith("#"))
                {
                    continue;
                }
                if (text.StartsWith("["))
                {
                    fileName = text.Trim('[', ']');
                    continue;
                }
                var fields = text.Split(new[] { ' ' }, 4);
                // AAAA/SS: the entry's GET reply carries sub status SS (e.g. 80, an error occurred).
                var address = fields[0].Split('/');
                _entries.Add(new Entry
                {
                    Address = int.Parse(address[0], NumberStyles.HexNumber),
                    SubStatus = address.Length > 1 ? byte.Parse(address[1], NumberStyles.HexNumber) : (byte)0,
                    Selector = fields[1] == "-" ? new byte[0] : ParseHex(fields[1]),
                    PutOffset = int.Parse(fields[2]),
                    Reply = Unescape(fields.Length > 3 ? fields[3] : ""),
                });
            }
        }

        public void Run()
        {
            while (true)
            {
                var frame = _line.Read();
                byte status, sub = 0;
                IEnumerable<byte> data = new byte[0];
                if (!frame.EtxOk)
                {
                    status = ComFormInvalid;
                }
                else if (!frame.ChecksumOk)
                {
                    status = CheckSumErr;
                }
                else if (frame.Command == Nop)
                {
                    status = Ok;
                }
                else if (frame.Command == Get || frame.Command == Put)
                {
                    var address = frame.Sub[0] << 8 | frame.Sub[1];
                    if (address == 0x0401)
                    {
                        status = frame.Command == Get ? GetFile(frame.Data, out data) : PutFile(frame.Data);
                    }
                    else
                    {
                        status = frame.Command == Get ? GetEntry(address, frame.Data, out data, out sub) : PutEntry(address, frame.Data);
                    }
                }
                else
                {
                    status = ComNotFound;
                }
                _line.Write((byte)(frame.Command + 1), frame.Sub, new byte[] { status, sub }.Concat(data));
            }
        }

        private byte GetEntry(int address, byte[] request, out IEnumerable<byte> data, out byte sub)
        {
            data = new byte[0];
            sub = 0;
            if (_entries.All(x => x.Address != address))
            {
                return ScomInvalid;
            }
            var entry = _entries.FirstOrDefault(x => x.Address == address && x.Selector.SequenceEqual(request));
            if (entry == null)
            {
                return DataInvalid;
            }
            data = entry.Reply.ToArray();
            sub = entry.SubStatus;
            // Entries with the same address and selector are served in turn (the blocks of a
            // longer reply, or a state that changes between polls).
            _entries.Remove(entry);
            _entries.Add(entry);
            return Ok;
        }

        private byte PutEntry(int address, byte[] request)
        {
            if (_entries.All(x => x.Address != address))
            {
                return ScomInvalid;
            }
            var entry = _entries.FirstOrDefault(x => x.Address == address
                && request.Take(x.Selector.Length).SequenceEqual(x.Selector));
            if (entry == null)
            {
                return DataInvalid;
            }
            var value = request.Skip(entry.Selector.Length).ToArray();
            while (entry.Reply.Count < entry.PutOffset + value.Length)
            {
                entry.Reply.Add((byte)' ');
            }
            for (var i = 0; i < value.Length; i++)
            {
                entry.Reply[entry.PutOffset + i] = value[i];
            }
            return Ok;
        }

        private byte GetFile(byte[] request, out IEnumerable<byte> data)
        {
            data = new byte[0];
            var name = Encoding.ASCII.GetString(request.TakeWhile(x => x != 0).ToArray());
            if (!_files.TryGetValue(name, out var file))
            {
                return DataInvalid;
            }
            var block = Encoding.ASCII.GetBytes(file.Text.Substring(file.ReadOffset,
                Math.Min(BlockSize, file.Text.Length - file.ReadOffset)));
            // The total length leads the first block only; the blocks after it carry text alone.
            data = file.ReadOffset == 0 ? BigEndian(file.Text.Length).Concat(block) : block;
            file.ReadOffset += block.Length;
            if (file.ReadOffset >= file.Text.Length)
            {
                file.ReadOffset = 0;
            }
            return Ok;
        }

        private byte PutFile(byte[] request)
        {
            var nameBytes = request.TakeWhile(x => x != 0).ToArray();
            var name = Encoding.ASCII.GetString(nameBytes);
            if (!_files.TryGetValue(name, out var file) || request.Length == nameBytes.Length)
            {
                return DataInvalid;
            }
            var rest = request.Skip(nameBytes.Length + 1).ToArray();
            if (file.PutSize == null)
            {
                // The first block of a file carries its total length before the text.
                if (rest.Length < 4)
                {
                    return DataInvalid;
                }
                file.PutSize = rest[0] << 24 | rest[1] << 16 | rest[2] << 8 | rest[3];
                file.PutText = new StringBuilder();
                rest = rest.Skip(4).ToArray();
            }
            file.PutText.Append(Encoding.ASCII.GetString(rest));
            if (file.PutText.Length >= file.PutSize)
            {
                // The key=value lines sent replace the stored ones, so a file sent with only the
                // changed lines keeps the others.
                var lines = file.Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
                foreach (var put in file.PutText.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None).Where(x => x.Contains("=")))
                {
                    var at = Array.FindIndex(lines, x => x.Split('=')[0] == put.Split('=')[0]);
                    if (at >= 0)
                    {
                        lines[at] = put;
                    }
                }
                file.Text = string.Join("\r\n", lines);
                file.ReadOffset = 0;
                file.PutSize = null;
            }
            return Ok;
        }

        private static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private static byte[] ParseHex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2)
                .Select(i => byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber)).ToArray();
        }

        // Reply text is ASCII; \xHH stands for a byte that is not printable.
        private static List<byte> Unescape(string text)
        {
            var bytes = new List<byte>();
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 3 < text.Length && text[i + 1] == 'x')
                {
                    bytes.Add(byte.Parse(text.Substring(i + 2, 2), NumberStyles.HexNumber));
                    i += 3;
                }
                else
                {
                    bytes.Add((byte)text[i]);
                }
            }
            return bytes;
        }
    }
}
