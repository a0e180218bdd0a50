/*
 * Checks a received frame in a fixed order. The second byte must be the response code paired with
 * the sent command, and the first and last bytes must be STX and ETX. Only then does
 * CheckSumCalculator.Check run on the whole array. Either of the first two failures throws
 * FormatErrorException.
 */
using FX973_DeviceCommunication.CodeDefinitions;
using System.Collections.Generic;
using FX973_DeviceCommunication.Exceptions;

namespace FX973_DeviceCommunication
{
    public static class ValidityChecker
    {
        /// <summary>
        /// Only NOP, GET and PUT are paired; any other command code makes the lookup throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<FxCommandCode, FxCommandResponseCode> FxCommandMap =
            new Dictionary<FxCommandCode, FxCommandResponseCode>
            {
                { FxCommandCode.NOP, FxCommandResponseCode.NOP_RET },
                { FxCommandCode.GET, FxCommandResponseCode.GET_RET },
                { FxCommandCode.PUT, FxCommandResponseCode.PUT_RET },
            };
        private const int Stx = 0x02;
        private const int Etx = 0x03;

        /// <summary>
        /// The array must hold at least two bytes, since the second byte is read before anything
        /// else.
        /// </summary>
        public static void ValidityCheck(FxCommandCode commandCode, byte[] bytes)
        {
            // レスポンスコマンドの確認
            if (bytes[1] != (byte)FxCommandMap[commandCode])
            {
                throw new FormatErrorException();
            }

            // STX, ETXの確認
            if (!StxEtxCheck(bytes))
            {
                throw new FormatErrorException();
            }

            // チェックサムの確認
            CheckSumCalculator.Check(bytes);
        }

        private static bool StxEtxCheck(byte[] bytes)
        {
            return (bytes[0] == Stx) && (bytes[bytes.Length - 1] == Etx);
        }
    }
}
