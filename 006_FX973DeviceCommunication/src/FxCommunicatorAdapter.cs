/*
 * Wraps an IFxCommunicator so that station commands run under one lock, are logged by name and
 * have their reply status checked before the result is returned. A single command goes through
 * Send and then SendCommandWhenTimeOutThrow. That method turns timeout, invalid-operation and I/O
 * failures into DisconnectException, and then runs CheckStatus, which throws unless the reply
 * reports success. The multi-block methods hold the same lock across their follow-up calls. The
 * lock is a C# monitor that the same thread can take again, so those methods and CheckStatus can
 * call the other wrappers while holding it.
 */
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Exceptions;
using FX973_DeviceCommunication.Interface;
using FX973_DeviceCommunication.Results;
using System;
using System.Collections.Generic;
using System.IO;

namespace FX973_DeviceCommunication
{
    public class FxCommunicatorAdapter : IFxCommunicatorAdapter, IFxCommunicator
    {
        /// <summary>
        /// The constructor is private, so Create is the way to build an adapter; it adds nothing of
        /// its own.
        /// </summary>
        public static FxCommunicatorAdapter Create(IFxCommunicator com, IDeviceCommunicationLogger logger, IOperationLogger operationLogger)
        {
            return new FxCommunicatorAdapter(com, logger, operationLogger);
        }
        /// <summary>
        /// Copied once from the wrapped communicator at construction.
        /// </summary>
        public string PortName { get; }

        private readonly IFxCommunicator _com;
        private readonly IDeviceCommunicationLogger _logger;
        private readonly IOperationLogger _operationLogger;
        /// <summary>
        /// The character count of one file block. It is used both to count the blocks of a read and
        /// to cut the text of a write.
        /// </summary>
        private const int BlockSize = 128;
        /// <summary>
        /// Serialises all station traffic through this adapter, so multi-block transfers are never
        /// interleaved with other commands from this instance.
        /// </summary>
        private readonly object lockObj = new object();

        private FxCommunicatorAdapter(IFxCommunicator com, IDeviceCommunicationLogger logger, IOperationLogger operationLogger)
        {
            _logger = logger;
            _com = com;
            _operationLogger = operationLogger;

            PortName = _com.PortName;
        }

        public string GetConnectedPortName()
        {
            return _com.GetConnectedPortName();
        }

        /// <summary>
        /// Runs one command under the lock, logs its name and checks its status.
        /// </summary>
        private TResponse Send<TResponse>(string name, Func<TResponse> sendCommand) where TResponse : IResponse
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = sendCommand();
                    // The name is logged after the command returns but before the status check. A
                    // reply with a bad status is therefore still logged, while a command that
                    // throws during sending is not.
                    _logger.Info(name);
                    return result;
                });
            }
        }

        public StatusResult CheckStatus() => Send("CheckStatus", () => _com.CheckStatus());

        public OperationStatusResult GetOperationStatus() => Send("GetOperationStatus", () => _com.GetOperationStatus());

        public IdResult GetId() => Send("GetId", () => _com.GetId());

        public StatusResult PutId(string id) => Send("PutId", () => _com.PutId(id));

        public ChannelOperationStatusResult GetChannelOperationStatus(string channelNum) =>
            Send("GetChannelOperationStatus", () => _com.GetChannelOperationStatus(channelNum));

        public GripIdResult GetGripId(string channelNum) => Send("GetGripId", () => _com.GetGripId(channelNum));

        public SensorTemperatureResult GetSensorTemperature(string sensorNum, SensorTemperatureGetMode mode, bool isFirstResponse) =>
            Send("GetSensorTemperature", () => _com.GetSensorTemperature(sensorNum, mode, isFirstResponse));

        public SensorTemperatureResult GetSensorTemperature(bool isFirstResponse) =>
            Send("GetSensorTemperature", () => _com.GetSensorTemperature(isFirstResponse));

        /// <summary>
        /// Reads the list of all sensors' readings: the first reply's BlockCount says how many
        /// blocks there are, and each further block is asked for in turn.
        /// </summary>
        public List<Tuple<string, string>> GetAllSensorTemperature()
        {
            lock (lockObj)
            {
                // This goes through the public wrapper, so each block is logged and
                // status-checked; the nested lock is the same monitor. The read always starts from
                // sensor "01" in List mode.
                var first = GetSensorTemperature("01", SensorTemperatureGetMode.List, true);
                var list = new List<Tuple<string, string>>(first.SensorTemperatureList);
                // A BlockCount of 3 means two further calls; a BlockCount of 0 or 1 returns the
                // first block's list alone.
                for (var blockNo = 1; blockNo < first.BlockCount; blockNo++)
                {
                    list.AddRange(GetSensorTemperature(false).SensorTemperatureList);
                }
                return list;
            }
        }

        public OperationPresetResult GetOperationPreset(string channelNum) =>
            Send("GetOperationPreset", () => _com.GetOperationPreset(channelNum));

        public StatusResult PutOperationPreset(string channelNum, string presetNum) =>
            Send("PutOperationPreset", () => _com.PutOperationPreset(channelNum, presetNum));

        public FileResult GetFile(FileTypeCode fileType) => Send("GetFile", () => _com.GetFile(fileType));

        /// <summary>
        /// Each GetFile call returns the next block of the station file. The first reply carries
        /// DataLength, which sets how many 128-character blocks there are.
        /// </summary>
        public string GetFileAllText(FileTypeCode code)
        {
            lock (lockObj)
            {
                // Logged once for the whole transfer. The block calls bypass Send, so they are not
                // logged by name, but they are still status-checked.
                _logger.Info("GetFileAllText");

                var fileResult = SendCommandWhenTimeOutThrow(() => _com.GetFile(code));

                //ファイルサイズに対して、ブロック数を割り出す
                var loopCountMax = fileResult.DataLength / BlockSize + (fileResult.DataLength % BlockSize > 0 ? 1 : 0);

                //最初のコマンド送信で、ファイルの1行目を受け取っているので、それは先に加算しておく
                var text = fileResult.DataText;

                // Worked example: DataLength 300 gives 300 / 128 = 2, plus 1 for the 44 characters
                // left over, so 3 blocks and two more calls here. A DataLength from 0 to 128 makes
                // no further calls.
                for (var blockNo = 1; blockNo < loopCountMax; blockNo++)
                {
                    text += SendCommandWhenTimeOutThrow(() => _com.GetFile(code)).DataText;
                }
                return text;
            }
        }

        public StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize) =>
            Send("PutFile", () => _com.PutFile(fileData, fileType, fileSize));

        public void PutFileAllText(string fileData, FileTypeCode code)
        {
            lock (lockObj)
            {
                _logger.Info("PutFileAllText");

                var fileSize = fileData.Length;
                var offset = 0;
                // Empty data still sends one empty block so the station receives the size 0.
                do
                {
                    // For 300 characters the blocks are 0-127, 128-255 and 256-299 (44
                    // characters). Only the first call passes 300 as the size; the later calls
                    // pass 0.
                    var data = fileData.Substring(offset, Math.Min(BlockSize, fileData.Length - offset));
                    var size = fileSize;
                    // size is copied before fileSize is reset, so the lambda sends this block's
                    // value.
                    SendCommandWhenTimeOutThrow(() => _com.PutFile(data, code, size));
                    fileSize = 0;
                    offset += BlockSize;
                } while (offset < fileData.Length);
            }
        }

        public MeasurementTemperatureResult GetMeasurementTemperature() =>
            Send("GetMeasurementTemperature", () => _com.GetMeasurementTemperature());

        public LeakVoltResult GetLeakVolt() => Send("GetLeakVolt", () => _com.GetLeakVolt());

        public TipEarthResistanceResult GetTipEarthResistance() => Send("GetTipEarthResistance", () => _com.GetTipEarthResistance());

        public ModifyResult GetModify() => Send("GetModify", () => _com.GetModify());

        public ErrorStatusResult GetErrorStatus() => Send("GetErrorStatus", () => _com.GetErrorStatus());

        public TResponse SendCommandWhenTimeOutThrow<TResponse>(Func<TResponse> sendCommand)
            where TResponse : IResponse
        {
            // The filter also catches subclasses of the three types. Any other exception,
            // including those thrown by CheckStatus unless they derive from one of the three,
            // passes through unchanged.
            try
            {
                var result = sendCommand();
                return CheckStatus(result);
            }
            catch (Exception ex) when (ex is TimeoutException || ex is InvalidOperationException || ex is IOException)
            {
                // Only the message is passed on to the new exception.
                throw new DisconnectException(ex.Message);
            }
        }

        /// <summary>
        /// A non-OK main status always throws. The sub-status OK and MODIFY_OCCURED both count as
        /// success. On ERR_OCCUR the station's error and its channel are fetched, logged and
        /// carried by the exception.
        /// </summary>
        public TResponse CheckStatus<TResponse>(TResponse response) where TResponse : IResponse
        {
            // Both codes are logged before any check, so failed replies leave a trace too.
            _logger.Debug($"MainStatus:{response.MainStatus} SubStatus:{response.SubStatus}");

            if (response.MainStatus != StatusCode.OK)
            {
                throw new MainStatusErrorException($"MainStatus:{response.MainStatus}");
            }

            if (response.SubStatus == SubStatusCode.OK || response.SubStatus == SubStatusCode.MODIFY_OCCURED)
            {
                return response;
            }

            if (response.SubStatus == SubStatusCode.ERR_OCCUR)
            {
                // This uses the adapter's own GetErrorStatus wrapper, which takes the lock again
                // and runs CheckStatus on the error-status reply as well.
                var errorStatus = this.GetErrorStatus();
                _operationLogger.Log(OperationLogTypeCode.Error, errorStatus.ErrorString, OperationLogSenderCode.Station, errorStatus.Channel);
                throw new SubStatusErrorException($"SubStatus:{response.SubStatus}", errorStatus.Error, errorStatus.Channel);
            }

            // Any other sub-status throws without fetching the error status, so the exception
            // carries only the message.
            throw new SubStatusErrorException($"SubStatus:{response.SubStatus}");
        }
    }
}
