/*
 * Decodes a modify notification. The first two payload bytes form a big-endian code, and for FILE
 * the next three ASCII bytes are parsed as a FileTypeCode name. The Is methods let callers test
 * which code arrived without comparing enums themselves.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FR850_DeviceCommunication.CodeDefinitions;

namespace FR850_DeviceCommunication.Results
{
    public class ModifyResult : Response
    {
        public static ModifyResult Create(IReadOnlyList<byte> response)
        {
            return new ModifyResult(response);
        }
        private ModifyResult(IReadOnlyList<byte> response)
            : base(response)
        {
            // An empty payload leaves ModifyCode at zero, which matches no defined code, so every
            // Is method returns false.
            if (DataBytes.Length == 0) return;

            // Example: bytes 0x04 and 0x01 give 0x0401, which is FILE; values not in the enum are
            // still cast without error.
            var modifyCode = (DataBytes[0] << 8) | DataBytes[1];
            ModifyCode = (ModifyResultCode)modifyCode;

            switch (ModifyCode)
            {
                case ModifyResultCode.FILE:
                    // Enum.Parse here is case-sensitive and throws ArgumentException unless the
                    // three bytes, once spaces are removed, read Sys or Chn.
                    FileTypeCode = (FileTypeCode)System.Enum.Parse(typeof(FileTypeCode), GetString(DataBytes, 2, 3)); break;
            }
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            return System.Text.Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }

        public ModifyResultCode ModifyCode { get; }
        public FileTypeCode FileTypeCode { get; }

        public bool IsChannelState() { return ModifyCode == ModifyResultCode.CHANNEL_STAT; }
        public bool IsGripType() { return ModifyCode == ModifyResultCode.GRIP_TYPE; }
        public bool IsFile() { return ModifyCode == ModifyResultCode.FILE; }
        public bool IsMeasTemp() { return ModifyCode == ModifyResultCode.MEAS_TEMP; }
        public bool IsLeakVolt() { return ModifyCode == ModifyResultCode.LEAK_VOLT; }
        public bool IsTipEarthRes() { return ModifyCode == ModifyResultCode.TIP_EARTH_RES; }
    }
}
