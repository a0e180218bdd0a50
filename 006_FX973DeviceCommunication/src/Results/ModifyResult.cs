/*
 * Parses a change report reply. Response first splits off the data bytes; the first two are read
 * as a big-endian change code. For FILE, three ASCII characters give the file type, and for the
 * channel-related codes, two ASCII characters give the channel number. The Is methods compare the
 * code so callers can branch on what changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Interface;

namespace FX973_DeviceCommunication.Results
{
    public class ModifyResult : Response
    {
        public static ModifyResult Create(IReadOnlyList<byte> response)
        {
            return new ModifyResult(response);
        }

        public ModifyResultCode ModifyCode { get; }
        public FileTypeCode FileTypeCode { get; }
        public string ChannelNumber { get; }

        private ModifyResult(IReadOnlyList<byte> response) : base(response)
        {
            var dataBytes = DataBytes;

            // With empty data, ModifyCode keeps its zero value, which matches no member, so every
            // Is method returns false and no other field is set.
            if (dataBytes.Length == 0)
            {
                return;
            }

            // For example, data bytes 0x05 0x02 give (5 << 8) | 2 = 0x0502, LEAK_VOLT. Non-empty
            // data needs at least two bytes here.
            var modifyCode = (dataBytes[0] << 8) | dataBytes[1];

            // Enum.ToObject also accepts codes that have no member; those match no case in the
            // switch below and leave both text fields unset.
            ModifyCode = (ModifyResultCode)Enum.ToObject(typeof(ModifyResultCode), modifyCode);

            switch (ModifyCode)
            {
                case ModifyResultCode.FILE:
                    // This reads three characters from offset 2 with spaces removed. Enum.Parse is
                    // case-sensitive and throws when the text names no member, so "Sys" parses but
                    // "SYS" throws.
                    FileTypeCode = (FileTypeCode)Enum.Parse(typeof(FileTypeCode), GetString(dataBytes, 2, 3));
                    break;
                case ModifyResultCode.CHANNEL_STAT:
                case ModifyResultCode.GRIP_TYPE:
                case ModifyResultCode.TIP_INFO:
                case ModifyResultCode.OFFSET:
                case ModifyResultCode.PRESET:
                case ModifyResultCode.MEAS_TEMP:
                case ModifyResultCode.LEAK_VOLT:
                case ModifyResultCode.TIP_EARTH_RES:
                    // The channel text comes from offsets 3 and 4, so data byte 2 is skipped; for
                    // example, ASCII "01" there gives "01".
                    ChannelNumber = GetString(dataBytes, 3, 2);
                    break;
            }
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // Skip and Take stop at the end of the data, so a short reply yields a shorter or
            // empty string rather than an exception; all spaces are removed, not only padding.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public bool IsID()
        {
            return ModifyCode == ModifyResultCode.ID;
        }

        public bool IsChannelState()
        {
            return ModifyCode == ModifyResultCode.CHANNEL_STAT;
        }

        public bool IsGripType()
        {
            return ModifyCode == ModifyResultCode.GRIP_TYPE;
        }

        public bool IsOffset()
        {
            return ModifyCode == ModifyResultCode.OFFSET;
        }

        public bool IsFile()
        {
            return ModifyCode == ModifyResultCode.FILE;
        }

        public bool IsMeasTemp()
        {
            return ModifyCode == ModifyResultCode.MEAS_TEMP;
        }

        public bool IsLeakVolt()
        {
            return ModifyCode == ModifyResultCode.LEAK_VOLT;
        }

        public bool IsTipEarthRes()
        {
            return ModifyCode == ModifyResultCode.TIP_EARTH_RES;
        }

        public bool IsTestResult()
        {
            return ModifyCode == ModifyResultCode.TEST_RESULT;
        }
    }
}
