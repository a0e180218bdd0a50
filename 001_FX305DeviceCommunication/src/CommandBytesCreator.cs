/*
 * Frames a request as STX 0x02, command code, sub-command, one length byte and the data, then a
 * checksum byte and ETX 0x03.
 */
using System.Collections.Generic;
using System.Linq;

namespace FX305_DeviceCommunication
{
    public sealed class CommandBytesCreator
    {
        public static IEnumerable<T> Concat<T>(IEnumerable<T> first, params IEnumerable<T>[] secondAndAfter)
        {
            return first.Concat(secondAndAfter.SelectMany(x => x));
        }

        public static byte[] CreateCommandBytes(byte[] commandCode, byte[] subCommand, byte[] dataBytes)
        {
            var stx = new byte[] { 0x02 };

            var dataSize = new byte[] { (byte)dataBytes.Length };

            var data = Concat(commandCode, subCommand, dataSize, dataBytes).ToArray();

            // Sum of everything between STX and the checksum, cut to one byte; CheckSumCalculator
            // checks replies the same way.
            var check = new byte[] { (byte)data.Sum(x => x) };

            var etx = new byte[] { 0x03 };

            return Concat(stx, data, check, etx).ToArray();
        }
    }
}
