/*
 * Verifies a received frame: the bytes after the first and before the last two are summed, cut to
 * one byte and compared with the second-to-last byte, else CheckSumException is thrown.
 */
using FX305_DeviceCommunication.Exceptions;
using System.Linq;

namespace FX305_DeviceCommunication
{
    public class CheckSumCalculator
    {
        public static void Check(byte[] bytes)
        {
           var check = Calc(bytes);

           var checkSum = bytes[bytes.Length - 2];

            if (check != checkSum)
            {
                throw new CheckSumException("CheckSumError");
            }
        }

        private static byte Calc(byte[] bytes)
        {
            return (byte)(bytes.Skip(1).Take(bytes.Length - 3).Sum(x => x));
        }
    }
}
