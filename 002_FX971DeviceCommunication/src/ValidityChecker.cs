/*
 * Checks a reply frame before it is parsed. The response code at byte 1 must be the one mapped to
 * the command that was sent, and the frame must start with STX and end with ETX; each failure
 * throws FormatErrorException. After that, the frame goes to CheckSumCalculator.Check.
 */
using System.Collections.Generic;
using FX971_DeviceCommunication.CodeDefinitions;
using FX971_DeviceCommunication.Exceptions;

namespace FX971_DeviceCommunication
{
    /// <summary>
    /// レスポンスの正当性チェッカー
    /// </summary>
    public static class ValidityChecker
    {
        /// <summary>
        /// Fxコマンドと返答コードの対応表
        /// </summary>
        private static readonly Dictionary<FxCommandCode, FxCommandResponseCode> FxCommandMap = new Dictionary<FxCommandCode, FxCommandResponseCode>
        {
            {FxCommandCode.GET, FxCommandResponseCode.GET_RET},
            {FxCommandCode.PUT, FxCommandResponseCode.PUT_RET},
        };

        private const int Stx = 0x02;
        private const int Etx = 0x03;
        
        /// <summary>
        /// レスポンスを検証
        /// </summary>
        /// <param name="commandCode">送信したFxコマンド</param>
        /// <param name="bytes">検証対象のレスポンスバイト列</param>
        public static void ValidityCheck(FxCommandCode commandCode, byte[] bytes)
        {
            // A command missing from FxCommandMap makes the dictionary indexer throw
            // KeyNotFoundException, not FormatErrorException.
            if (bytes[1] != (byte)FxCommandMap[commandCode])
            {
                throw new FormatErrorException();
            }

            if (!StxEtxCheck(bytes))
            {
                throw new FormatErrorException();
            }

            // This runs last, so only frames whose code and framing have already passed reach the
            // checksum check.
            CheckSumCalculator.Check(bytes);
        }

        /// <summary>
        /// STXとEtxが正しいかチェック
        /// </summary>
        /// <returns></returns>
        private static bool StxEtxCheck(byte[] bytes)
        {
            return bytes[0] == Stx &&
                   bytes[bytes.Length-1] == Etx;
        }
    }
}
