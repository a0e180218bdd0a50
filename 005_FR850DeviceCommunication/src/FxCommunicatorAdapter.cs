/*
 * Wraps an IFxCommunicator so each device command runs under one lock, is logged, and has its
 * response status checked before returning. Each command goes through SendCommandWhenTimeOutThrow,
 * which turns timeout, invalid-operation and I/O failures into DisconnectException. CheckStatus
 * then throws on a non-OK main or sub status, and on ERR_OCCUR it first fetches the error status
 * and writes it to the operation log. GetFileAllText and PutFileAllText split file transfers into
 * 128-character blocks and keep the lock across all blocks so no other command interleaves.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Exceptions;
using FR850_DeviceCommunication.Interface;
using FR850_DeviceCommunication.Results;
using System;
using System.Collections.Generic;
using System.IO;

namespace FR850_DeviceCommunication
{
    /// <summary>
    /// Also implements IFxCommunicator, so it can be passed wherever the raw communicator is
    /// expected.
    /// </summary>
    public class FxCommunicatorAdapter : IFxCommunicatorAdapter, IFxCommunicator
    {
        public static FxCommunicatorAdapter Create(IFxCommunicator com, IDeviceCommunicationLogger logger, IOperationLogger operationLogger)
        {
            return new FxCommunicatorAdapter(com, logger, operationLogger);
        }
        public string PortName { get; }

        private readonly IFxCommunicator _com;
        private readonly IDeviceCommunicationLogger _logger;
        private readonly IOperationLogger _operationLogger;
        /// <summary>
        /// Characters per file block; 300 characters make blocks of 128, 128 and 44.
        /// </summary>
        private const int BlockSize = 128;
        private const int DataSizeLength = 4;
        private readonly object lockObj = new object();

        private FxCommunicatorAdapter(IFxCommunicator com, IDeviceCommunicationLogger logger, IOperationLogger operationLogger)
        {
            _logger = logger;
            _com = com;
            _operationLogger = operationLogger;

            // Copied once here, so PortName does not follow later changes on the wrapped
            // communicator.
            PortName = _com.PortName;
        }

        /// <summary>
        /// Passes straight through without the lock or a status check, as GetPortName does.
        /// </summary>
        public string GetConnectedPortName()
        {
            return _com.GetConnectedPortName();
        }

        public StatusResult CheckStatus()
        {
            lock (lockObj)
            {
                // The Info entry is written only after the call returns; a throw from _com skips
                // it.
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.CheckStatus();
                    _logger.Info("CheckStatus");
                    return result;
                });
            }
        }

        public OperationStatusResult GetOperationStatus()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetOperationStatus();
                    _logger.Info("GetOperationStatus");
                    return result;
                });
            }
        }

        public IdResult GetId()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetId();
                    _logger.Info("GetId");
                    return result;
                });
            }
        }

        public StatusResult PutId(string id)
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.PutId(id);
                    _logger.Info("PutId");
                    return result;
                });
            }
        }

        public ChannelOperationStatusResult GetChannelOperationStatus()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetChannelOperationStatus();
                    _logger.Info("GetChannelOperationStatus");
                    return result;
                });
            }
        }

        public GripIdResult GetGripId()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetGripId();
                    _logger.Info("GetGripId");
                    return result;
                });
            }
        }

        public SettingTempResult GetSettingTemp()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetSettingTemp();
                    _logger.Info("GetSettingTemp");
                    return result;
                });
            }
        }

        public OffsetTempResult GetOffsetTemp()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetOffsetTemp();
                    _logger.Info("GetOffsetTemp");
                    return result;
                });
            }
        }

        public FlowSettingResult GetFlowSetting()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetFlowSetting();
                    _logger.Info("GetFlowSetting");
                    return result;
                });
            }
        }

        public TimerSettingResult GetTimerSetting()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetTimerSetting();
                    _logger.Info("GetTimerSetting");
                    return result;
                });
            }
        }

        public SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode)
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetSensorTemperature(mode);
                    _logger.Info("GetSensorTemperature");

                    // Set inside the lambda before CheckStatus runs, so the static flag is
                    // refreshed even when the status check then throws.
                    IsSensorComNotExec = FxCommunicator.IsSensorComNotExec;

                    return result;
                });
            }
        }

        public TimerCountResult GetTimerCount()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetTimerCount();
                    _logger.Info("GetTimerCount");
                    return result;
                });
            }
        }

        public OperationPresetResult GetOperationPreset()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetOperationPreset();
                    _logger.Info("GetOperationPreset");
                    return result;
                });
            }
        }

        public StatusResult PutOperationPreset(string presetNum)
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.PutOperationPreset(presetNum);
                    _logger.Info("PutOperationPreset");
                    return result;
                });
            }
        }

        public FileResult GetFile(FileTypeCode fileType)
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetFile(fileType);
                    _logger.Info("GetFile");
                    return result;
                });
            }
        }
        /// <summary>
        /// Reads a whole file in blocks. The first GetFile response supplies the total DataLength
        /// and the first block's text. The DataText of each further identical GetFile call is then
        /// appended in order.
        /// </summary>
        public string GetFileAllText(FileTypeCode code)
        {
            lock (lockObj)
            {
                _logger.Info("GetFileAllText");

                //1から始まるが、これは後でブロックNoを加算するときに動いている
                var blockNo = 1;
                var fileResult = SendCommandWhenTimeOutThrow(() =>
                {
                    return _com.GetFile(code);
                });

                //ファイルサイズに対して、ブロック数を割り出す
                var loopCountMax = 0;

                // Rounds up: DataLength 300 is 2 full blocks plus 44 left, giving 3; 256 gives
                // exactly 2.
                if (fileResult.DataLength % BlockSize > 0)
                {
                    loopCountMax = (fileResult.DataLength / BlockSize) + 1;
                }
                else
                {
                    loopCountMax = (fileResult.DataLength / BlockSize);
                }

                //最初のコマンド送信で、ファイルの1行目を受け取っているので、それは先に加算しておく
                var text = fileResult.DataText;

                //ファイルの最終行まで、取得できるまで繰り返す
                for (; blockNo < loopCountMax; blockNo++)
                {
                    // Runs loopCountMax minus 1 times, because block 1 came with the first call;
                    // for DataLength 0 to 128 no further request is made.
                    text += SendCommandWhenTimeOutThrow(() =>
                    {
                        return _com.GetFile(code);
                    }).DataText;
                }
                return text;
            }
        }

        public StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize)
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.PutFile(fileData, fileType, fileSize);
                    _logger.Info("PutFile");
                    return result;

                });
            }
        }

        /// <summary>
        /// Sends a file as consecutive 128-character blocks, passing the total length with the
        /// first block and 0 with every later one.
        /// </summary>
        public void PutFileAllText(string fileData, FileTypeCode code)
        {
            lock (lockObj)
            {
                _logger.Info("PutFileAllText");

                //ファイルサイズは、このまま1行目のみ送信時に使用する 最終行のみChar128バイトまで
                var fileSize = fileData.Length;

                // The length counts UTF-16 characters, not encoded bytes. An empty file still
                // sends one empty block, and 300 characters give 2 plus 1 for the remainder, so 3
                // blocks.
                var loopCountMax = fileData.Length / BlockSize;

                //ファイルの行数に対して、ブロック数を割り出す
                if (fileData.Length == 0)
                {
                    loopCountMax = 1;
                }
                else if (fileData.Length % BlockSize != 0)
                {
                    loopCountMax++;
                }

                string data = null;

                //ここですべての行を切り出す
                var blocks = new List<string>();

                for (var loopCount = 0; loopCount < loopCountMax; loopCount++)
                {
                    // The last block takes everything from its start offset; with 300 characters
                    // it is Substring(256), 44 characters.
                    data = loopCount + 1 == loopCountMax ? fileData.Substring(BlockSize * loopCount) : fileData.Substring(BlockSize * loopCount, BlockSize);
                    blocks.Add(data);
                }

                // If any block fails, the exception leaves the loop, so earlier blocks stay sent
                // and later ones are never sent.
                foreach (var block in blocks)
                {
                    SendCommandWhenTimeOutThrow(() =>
                    {
                        return _com.PutFile(block, code, fileSize);
                    });
                    // Only the first PutFile carries the total size.
                    fileSize = 0;
                }
            }
        }

        public MeasurementTemperatureResult GetMeasurementTemperature()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetMeasurementTemperature();
                    _logger.Info("GetMeasurementTemperature");
                    return result;
                });
            }
        }

        /// <summary>
        /// GetLeakVolt, GetTipEarthResistance and GetErrorStatus write no Info entry.
        /// </summary>
        public LeakVoltResult GetLeakVolt()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    return _com.GetLeakVolt();
                });
            }
        }

        public TipEarthResistanceResult GetTipEarthResistance()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    return _com.GetTipEarthResistance();
                });
            }
        }

        public StatusResult PutChangeMode(ChangeModeCode changeMode)
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.PutChangeMode(changeMode);
                    _logger.Info("PutChangeMode");
                    return result;
                });
            }
        }

        public ModifyResult GetModify()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    var result = _com.GetModify();
                    // The modify code is logged before the status check, so it appears even for
                    // responses CheckStatus then rejects.
                    _logger.Info($"ModifyCode:{result.ModifyCode}");
                    return result;
                });
            }
        }

        /// <summary>
        /// CheckStatus calls this on ERR_OCCUR, and this response also passes through CheckStatus.
        /// </summary>
        public ErrorStatusResult GetErrorStatus()
        {
            lock (lockObj)
            {
                return SendCommandWhenTimeOutThrow(() =>
                {
                    return _com.GetErrorStatus();
                });
            }
        }

        /// <summary>
        /// The catch also covers CheckStatus, so only the exception type decides whether a failure
        /// becomes DisconnectException. Only the message is carried over, not the original
        /// exception.
        /// </summary>
        public TResponse SendCommandWhenTimeOutThrow<TResponse>(Func<TResponse> sendCommand)
            where TResponse : Interface.IResponse
        {
            try
            {
                var result = sendCommand();
                return CheckStatus(result);
            }
            catch (Exception ex) when (ex is TimeoutException || ex is InvalidOperationException || ex is IOException)
            {
                throw new DisconnectException(ex.Message);
            }
        }

        /// <summary>
        /// Generic overload, separate from the parameterless CheckStatus device command. A response
        /// passes only with MainStatus OK and SubStatus OK or MODIFY_OCCURED. ERR_OCCUR queries the
        /// error status, logs it and throws with the device error; any other sub status throws
        /// without that query.
        /// </summary>
        public TResponse CheckStatus<TResponse>(TResponse response) where TResponse : Interface.IResponse
        {
            _logger.Debug($"MainStatus:{response.MainStatus} SubStatus:{response.SubStatus}");

            if (response.MainStatus != StatusCode.OK)
            {
                throw new MainStatusErrorException($"MainStatus:{response.MainStatus}");
            }

            if (response.SubStatus == SubStatusCode.OK || response.SubStatus == SubStatusCode.MODIFY_OCCURED)
            {
                return response;
            }

            if(response.SubStatus == SubStatusCode.ERR_OCCUR)
            {
                // Runs while the caller already holds lockObj; C# locks are reentrant on the same
                // thread, so this nested command does not block.
                var errorStatus = this.GetErrorStatus();
                this._operationLogger.Log(CodeDefinitions.OperationLogTypeCode.Error, errorStatus.ErrorString, CodeDefinitions.OperationLogSenderCode.Station);
                throw new SubStatusErrorException($"SubStatus:{response.SubStatus}", errorStatus.Error);
            }

            throw new SubStatusErrorException($"SubStatus:{response.SubStatus}");
        }

        public string GetPortName()
        {
            return _com.GetPortName();
        }

        /// <summary>
        /// Static, so one value is shared by all adapter instances; GetSensorTemperature refreshes
        /// it from FxCommunicator after each read.
        /// </summary>
        public static bool IsSensorComNotExec { get; set; }
    }
}
