/*
 * Base for every command: builds outgoing frames from a subclass's main command, sub command and
 * payload, and validates incoming frames before handing the payload to the subclass. A frame is
 * start byte 0x02, main command with the low bit set for a response, two sub command bytes, a
 * length byte, the payload (led by main and sub status in a response), a checksum, and end byte
 * 0x03. Validation runs in a fixed order and stops at the first failure, which is recorded in
 * MainStatus and SubStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Commands.Common
{
    public abstract class CommandCommon
    {
        protected abstract byte GetMainCommand();
        protected abstract List<byte> GetSubCommand();
        protected abstract List<byte> GetPayload();
        protected abstract void ParseReceivedPayload(List<byte> payload);

        #region ステータス
        public MainStatusType MainStatus { get; set; }
        public SubStatusType SubStatus { get; set; }
        #endregion

        #region 応答データビット
        /// <summary>
        /// Set by CreateSendData from its argument and by ParseReceivedData from the received main
        /// command byte; subclasses read it to decide whether to parse their payload.
        /// </summary>
        internal bool IsResponseData { get; set; } = false;
        #endregion

        #region コマンド送信メソッド
        /// <summary>
        /// Example, a CommandStatus response with OK/OK: payload 00 00 gives frame 02 11 00 00 02
        /// 00 00 13 03, where 0x13 is 11+00+00+02+00+00. The status bytes come before the subclass
        /// payload and are counted in the length byte.
        /// </summary>
        public List<byte> CreateSendData(bool isResponseData)
        {
            List<byte> sendData = new List<byte>();
            List<byte> payloadData = new List<byte>();

            IsResponseData = isResponseData;

            if (IsResponseData)
            {
                payloadData.Add((byte)MainStatus);
                payloadData.Add((byte)SubStatus);
            }

            payloadData.AddRange(GetPayload());

            sendData.Add(ConstantData.StartBit);
            // Adding ResponseDataBit sets the low bit because the main commands used here are
            // even; the receiver masks it off again.
            sendData.Add((byte)(GetMainCommand() + (IsResponseData ? ConstantData.ResponseDataBit : 0)));
            sendData.AddRange(GetSubCommand());
            sendData.Add((byte)(payloadData.Count));
            sendData.AddRange(payloadData);
            // Skip(1) leaves out the start byte, so the checksum covers the main command through
            // the last payload byte, the same range IsValidCheckSum sums.
            sendData.Add(CalculateChecksum(sendData.Skip(1).ToList()));
            sendData.Add(ConstantData.EndBit);

            return sendData;
        }
        #endregion

        #region コマンド受信メソッド
        /// <summary>
        /// Results go into MainStatus, SubStatus and the subclass properties rather than a return
        /// value. For a non-response frame MainStatus is never set on success, so it keeps its
        /// earlier value, which is OK for a new instance.
        /// </summary>
        public void ParseReceivedData(List<byte> receivedData)
        {
            if (!IsValidStartBit(receivedData))
                return;

            if (!IsValidMainCommand(receivedData))
                return;

            if (!IsValidSubCommand(receivedData))
                return;

            if (!IsValidPayloadSize(receivedData))
                return;

            if (!IsValidCheckSum(receivedData))
                return;

            if (!IsValidEndBit(receivedData))
                return;

            IsResponseData =
                (receivedData.ElementAtOrDefault(ConstantData.MainCommandIndex) &
                 ConstantData.ResponseDataBit) ==
                ConstantData.ResponseDataBit;

            int payloadIndex = ConstantData.PayloadIndex;
            int payloadSize = GetPayloadSize(receivedData);

            // ステータス情報が含まれている場合は、ステータス情報をパースする。
            if (IsResponseData)
            {
                // The casts to int are needed because Enum.IsDefined requires the value's type to
                // match the enum's underlying int. An undefined byte such as 0x55 marks
                // DataInvalid. A defined one such as 0xA3 is stored, so a response reporting an
                // error leaves MainStatus non-OK.
                if (Enum.IsDefined(typeof(MainStatusType), (int)receivedData.ElementAtOrDefault(ConstantData.MainStatusIndex)) &&
                    Enum.IsDefined(typeof(SubStatusType), (int)receivedData.ElementAtOrDefault(ConstantData.SubStatusIndex)))
                {
                    MainStatus = (MainStatusType)receivedData.ElementAtOrDefault(ConstantData.MainStatusIndex);
                    SubStatus = (SubStatusType)receivedData.ElementAtOrDefault(ConstantData.SubStatusIndex);

                    // Skips the two status bytes so subclasses see only their own data; the
                    // payload then starts at index 7, and a length byte of 18 leaves 16.
                    payloadIndex += ConstantData.MainStatusSize + ConstantData.SubStatusSize;
                    payloadSize -= ConstantData.MainStatusSize + ConstantData.SubStatusSize;
                }
                else
                {
                    MainStatus = MainStatusType.DataInvalid;
                    SubStatus = SubStatusType.ErrOccur;
                    return;
                }
            }

            ParseReceivedPayload(receivedData.GetRange(payloadIndex, payloadSize));
        }
        #endregion

        #region 受信コマンドチェックメソッド
        /// <summary>
        /// An empty buffer is DataInvalid, while a wrong first byte is ComFormInvalid.
        /// </summary>
        private bool IsValidStartBit(List<byte> data)
        {
            if (data.Count == 0)
            {
                MainStatus = MainStatusType.DataInvalid;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }

            if (data.ElementAtOrDefault(0) != ConstantData.StartBit)
            {
                MainStatus = MainStatusType.ComFormInvalid;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }
            return true;
        }

        private bool IsValidMainCommand(List<byte> data)
        {
            // メインコマンドが存在しているかチェック
            if (data.Count < ConstantData.MainCommandIndex + ConstantData.MainCommandSize)
            {
                MainStatus = MainStatusType.DataInvalid;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }

            // Masks off the response bit so both the request form, e.g. 0x88, and the response
            // form 0x89 match.
            if ((data.ElementAtOrDefault(ConstantData.MainCommandIndex) & ~ConstantData.ResponseDataBit) != GetMainCommand())
            {
                MainStatus = MainStatusType.ComNotFound;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }
            return true;
        }

        private bool IsValidSubCommand(List<byte> data)
        {
            // サブコマンドが存在しているかチェック
            if (data.Count < ConstantData.SubCommandIndex + ConstantData.SubCommandSize)
            {
                MainStatus = MainStatusType.DataInvalid;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }

            if (!data
                .GetRange(ConstantData.SubCommandIndex, ConstantData.SubCommandSize)
                .SequenceEqual(GetSubCommand()))
            {
                MainStatus = MainStatusType.ScomInvalid;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }
            return true;
        }

        private bool IsValidPayloadSize(List<byte> data)
        {
            // GetPayloadSize gives 0 when the length byte is missing, and the first check below
            // then fails. The second check needs the payload plus seven framing bytes (start,
            // main, two sub, length, checksum, end); e.g. length 2 needs at least 9 bytes.
            int payloadSize = GetPayloadSize(data);

            // ペイロードサイズが含まれているかチェック
            if (data.Count < ConstantData.PayloadSizeIndex + ConstantData.PayloadSizeSize)
            {
                MainStatus = MainStatusType.DataInvalid;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }

            // ペイロードサイズ分のデータがあるかチェック
            if (data.Count < payloadSize + ConstantData.PayloadSizeIndex + ConstantData.PayloadSizeSize + 2)
            {
                MainStatus = MainStatusType.DataInvalid;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }

            return true;
        }

        private bool IsValidCheckSum(List<byte> data)
        {
            // The checksum sits right after the payload at index 5 + length. The summed range
            // starts at index 1 and is checkSumIndex - 1 bytes long, so it runs from the main
            // command through the last payload byte; e.g. length 2 gives index 7 over bytes 1 to
            // 6.
            int checkSumIndex =
                ConstantData.PayloadIndex +
                GetPayloadSize(data);
            byte checkSum = CalculateChecksum(data.GetRange(ConstantData.MainCommandIndex, checkSumIndex - 1));

            if (checkSum != data.ElementAtOrDefault(checkSumIndex))
            {
                MainStatus = MainStatusType.CheckSumErr;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }
            return true;
        }

        private bool IsValidEndBit(List<byte> data)
        {
            // Reads the last byte of the buffer as the end byte.
            if (data.ElementAtOrDefault(data.Count - 1) != ConstantData.EndBit)
            {
                MainStatus = MainStatusType.ComFormInvalid;
                SubStatus = SubStatusType.ErrOccur;
                return false;
            }
            return true;
        }
        #endregion

        #region ペイロードサイズ取得メソッド
        // ペイロードサイズを取得するメソッド
        private int GetPayloadSize(List<byte> data)
        {
            // Returns 0 when the buffer ends before the length byte at index 4.
            if (data.Count < ConstantData.PayloadSizeIndex + ConstantData.PayloadSizeSize)
                return 0;

            // ペイロードサイズを取得
            return data.ElementAtOrDefault(ConstantData.PayloadSizeIndex);
        }
        #endregion

        #region チェックサム計算メソッド
        // チェックサムを計算するメソッド
        private byte CalculateChecksum(List<byte> data)
        {
            // Byte addition wraps modulo 256; e.g. 0xF0 + 0x20 gives 0x10.
            byte checkSum = 0;

            foreach (var dataByte in data)
            {
                checkSum += dataByte;
            }

            return checkSum;
        }
        #endregion
    }
}
