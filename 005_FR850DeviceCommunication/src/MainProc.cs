/*
 * Runs the station link in two phases. The connect phase verifies the station's equipment ID and
 * then loads its system, channel and preset settings. A polling loop then runs once per second and
 * copies operation status, channel status, sensor temperatures, grip ID and timer values into the
 * shared status objects. The constructor attaches private read and write methods as delegates on
 * the parameter and status objects, so other code sends settings to the station through this
 * class. While those write methods run they raise isStatusSkip, and the loop skips its station
 * queries in every cycle where the flag is set. A disconnect cancels the supplied
 * CancellationTokenSource and rethrows.
 */
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Exceptions;
using FR850_DeviceCommunication.Interface;
using FR850_DeviceCommunication.Results;
using System;
using System.Threading;

namespace FR850_DeviceCommunication
{
    /// <summary>
    /// 定常プロセスの処理
    /// </summary>
    public class MainProc : IMainProc
    {
        #region メンバー変数

        /// <summary>
        /// 定常プロセスの処理周期(ms)
        /// </summary>
        private const int SteadyStateProcessInterval = 1000;

        /// <summary>
        /// 通信クラス
        /// </summary>
        private readonly IFxCommunicatorAdapter _com;

        /// <summary>
        /// 温度モード毎の温度を取得して格納するクラス
        /// </summary>
        private readonly ISensorTemperature _sensorTemperature;

        /// <summary>
        /// ステーションの状態を格納するクラス
        /// </summary>
        private readonly IOperationStatusResult _operationStatus;

        /// <summary>
        /// デバイス通信ロガー
        /// </summary>
        private readonly IDeviceCommunicationLogger _logger;

        /// <summary>
        /// Ch設定を格納するクラス
        /// </summary>
        private readonly IChannelParameter _channelParameter;

        /// <summary>
        /// SYS設定を格納するクラス
        /// </summary>
        private readonly ISystemParameter _systemParameter;

        /// <summary>
        /// 自動校正の有効/無効を格納するクラス
        /// </summary>
        private readonly IAutoCalibration _autoCalibration;

        /// <summary>
        /// ステーションの変更を格納するクラス
        /// </summary>
        private readonly IModifyResult _modifyResult;

        /// <summary>
        /// 操作ログ
        /// </summary>
        private readonly IOperationLogger _operationLogger;

        /// <summary>
        /// 鏝情報の有無
        /// </summary>
        private bool isGripRead;

        /// <summary>
        /// ステータス更新をスキップ
        /// </summary>
        private bool isStatusSkip;

        /// <summary>
        /// 接続しているポート名
        /// </summary>
        private string _connectedPortName;

        #endregion

        #region 初期化

        /// <summary>
        /// 定常プロセスの初期化
        /// </summary>
        public static MainProc Create(IFxCommunicator com,
            IDeviceCommunicationLogger logger, ISensorTemperature sensorTemperature,
            IOperationStatusResult operationStatus, IChannelParameter channelInformation,
            ISystemParameter systemParameter, IAutoCalibration autoCalibration,
            IModifyResult modifyResult, IOperationLogger operationLogger)
        {
            // Create takes com first and passes it second, because the private constructor takes
            // the logger first. The remaining arguments keep the same order.
            return new MainProc(logger, com, sensorTemperature, operationStatus,
                channelInformation, systemParameter, autoCalibration, modifyResult, operationLogger);
        }

        /// <summary>
        /// 定常プロセスの初期化
        /// </summary>
        private MainProc(IDeviceCommunicationLogger logger, IFxCommunicator com,  ISensorTemperature sensorTemperature, IOperationStatusResult operationStatus,
            IChannelParameter channelParameter, ISystemParameter systemParameter, IAutoCalibration autoCalibration,
            IModifyResult modifyResult, IOperationLogger operationLogger)
        {
            _logger             = logger;
            _sensorTemperature  = sensorTemperature;
            _operationStatus    = operationStatus;
            // The raw communicator is not stored. Every station call in this class goes through
            // the adapter built here from it and the two loggers.
            _com                = FxCommunicatorAdapter.Create(com, logger, operationLogger);
            _channelParameter   = channelParameter;
            _systemParameter    = systemParameter;
            _autoCalibration    = autoCalibration;
            _modifyResult       = modifyResult;
            _operationLogger    = operationLogger;

            // Registers this class's private methods as delegates on the shared status and
            // parameter objects. Code holding those objects triggers station writes, file reads
            // and file writes by invoking them, and the station-facing ones run against _com.
            _operationStatus.SetIndividualId                = PutIndividualID;
            _operationStatus.ChangeMode                     = PutChangeMode;
            _channelParameter.SetPreset                     = PutOperationPreset;
            _channelParameter.SetChannelParameter           = PutChannelParameterFile;
            _channelParameter.SetAutoCalibChannelParameter  = PutAutoCalibChannelParameterFile;
            _channelParameter.ReadParameterFile             = ReadChannelParameterFile;
            _channelParameter.WriteParameterFile            = WriteChannelParameterFile;
            _channelParameter.WriteParameterSaveFile        = WriteChannelParameterSaveFile;
            _systemParameter.SetSystemParameter             = PutSystemParameterFile;
            _systemParameter.ReadParameterFile              = ReadSystemParameterFile;
            _systemParameter.WriteParameterFile             = WriteSystemParameterFile;
            _systemParameter.WriteParameterSaveFile         = WriteSystemParameterSaveFile;
            _systemParameter.SetTempMode                    = PutSystemParameterFileForTempmode;

            // Mirrors the system parameter's unit into the status object. Any unit other than C
            // counts as not Celsius.
            if (_systemParameter.TempUnit == TempUnit.C)
            {
                _operationStatus.IsTempModeC = true;
            }
            else
            {
                _operationStatus.IsTempModeC = false;
            }
        }

        #endregion

        #region 起動処理

        /// <summary>
        /// 定常プロセスの処理
        /// </summary>
        public void Run(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            // Blocks until one of three things happens: the station answers and passes the ID
            // check, cancellation is requested, or a failure during a port search cancels the
            // token source.
            GetConnectionInformation(tokenSource, cancelToken, ref isPortSearch);

            //返答に失敗している場合は関数を抜ける
            if (isPortSearch)
            {
                // Only a successful connection clears isPortSearch, so reaching this return means
                // the search failed or was cancelled. Both the steady loop and the Disconnected
                // log are skipped.
                return;
            }

            // Returns only on cancellation. A second consecutive disconnect rethrows instead, and
            // in that case the Disconnected log below is not written.
            SteadyStateProcessLoop(tokenSource, cancelToken);
            
            _operationLogger.Log(OperationLogTypeCode.Disconnected);
        }

        /// <summary>
        /// ステーションに接続 
        /// </summary>
        public void GetConnectionInformation(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            // Retries once per second until a full connect sequence succeeds. When isPortSearch is
            // true, a single expected failure ends the attempt instead of retrying.
            while (true)
            {
                Thread.Sleep(SteadyStateProcessInterval);

                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                // The order matters. The status query proves the station answers, and the ID check
                // rejects other equipment before any settings are read. The system file is loaded
                // before the channel file because channel conversion uses
                // _systemParameter.TempUnit.
                try
                {
                    // 接続されているかチェック
                    _com.GetOperationStatus();
                    // The port is marked valid and Connected is logged as soon as the status query
                    // answers, before the equipment ID check runs.
                    _operationLogger.SetValidPort(_com.GetPortName());
                    _operationLogger.Log(OperationLogTypeCode.Connected);

                    // 装置名が正しいかチェックするメソッドを呼び出す
                    CheckDeviceId();
                    // 機体の名前をチェックしたら設定を更新する
                    SetSystemParameterFile(OperationLogSenderCode.PC, false);
                    SetChannelParameterFile(OperationLogSenderCode.PC, false);
                    _com.GetOperationPreset();
                    // isPortSearchをfalseにしてポートサーチを終了する
                    isPortSearch = false;
                    // 接続していたポート名を上書き
                    _connectedPortName = _com.GetConnectedPortName();

                    break;
                }
                catch (Exception e) when (  e is DeviceIdCheckErrorException ||
                                            e is CommunicationErrorException ||
                                            e is DisconnectException)
                {
                    _logger.Error(e);

                    // During a port search, any expected error cancels the whole run and leaves
                    // isPortSearch true, which makes Run return without starting the steady loop.
                    if (isPortSearch)
                    {
                        tokenSource.Cancel();
                        break;
                    }

                    // ErrorStatusをException経由でStateに伝える
                    if (e is SubStatusErrorException eSub)
                    {
                        _operationStatus.LastErrorStatus = eSub.ErrorStatus;
                    }

                    //切断が入ったらプログラムを止めるように上に返す
                    if (e is DisconnectException)
                    {
                        // Outside a port search a disconnect is final: status becomes NOT_CONNECT,
                        // the port name is cleared, the token is cancelled and the exception
                        // propagates. Other expected errors fall through, and the loop retries
                        // after the next one-second sleep.
                        _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                        _connectedPortName = "";
                        tokenSource.Cancel();
                        throw;
                    }
                }
                catch (Exception e)
                {
                    // Unexpected exceptions are logged as fatal and always stop the run, whether
                    // or not a port search is active.
                    _logger.Fatal(e);
                    tokenSource.Cancel();
                    throw;
                }
            }
        }

        /// <summary>
        /// Run中の定常ループ
        /// </summary>
        private void SteadyStateProcessLoop(CancellationTokenSource tokenSource, CancellationToken cancelToken)
        {
            // Counts consecutive disconnects. A fully successful cycle resets it to zero.
            int disconnectCnt = 0;

            while (true)
            {
                // The sleep comes before the cancellation check, so stopping can take up to one
                // interval of 1000 ms.
                Thread.Sleep(SteadyStateProcessInterval);

                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    // While a write delegate holds isStatusSkip, the cycle makes no station query.
                    // The loop still sleeps and checks cancellation each second.
                    if (isStatusSkip)
                    {
                        continue;
                    }

                    var operationStatusResult = _com.GetOperationStatus();
                    _operationStatus.OperationStatus = operationStatusResult.OperationStatus;

                    // MODIFY_OCCURED means the station reports a change, and that change is
                    // fetched and applied before channel status is read. Any substatus other than
                    // this or OK marks NOT_CONNECT and skips the rest of the cycle without
                    // touching disconnectCnt.
                    if (operationStatusResult.SubStatus == SubStatusCode.MODIFY_OCCURED)
                    {
                        var modifyResult = _com.GetModify();

                        WhenModifyUpdateFile(modifyResult);
                    }
                    else if (operationStatusResult.SubStatus == SubStatusCode.OK)
                    {
                        //変更点なし
                    }
                    else
                    {
                        //エラー：ここには来ないはず
                        _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                        continue;
                    }

                    var channelOperationStatusResult = _com.GetChannelOperationStatus();
                    _operationStatus.ChannelOperationStatus = channelOperationStatusResult.OperationStatus;

                    // These log calls run in every cycle while the channel stays in the same
                    // state. TEMP and NO_TIP produce no log entry here.
                    switch (channelOperationStatusResult.OperationStatus)
                    {
                        case ChannelOperationStatusCode.RUN:
                        case ChannelOperationStatusCode.TIMER_RUN:
                            _operationLogger.Log(OperationLogTypeCode.OperationStart, OperationLogSenderCode.Station);
                            break;
                        case ChannelOperationStatusCode.COOLING:
                            _operationLogger.Log(OperationLogTypeCode.OperationCooling, OperationLogSenderCode.Station);
                            break;
                        case ChannelOperationStatusCode.OFF:
                            _operationLogger.Log(OperationLogTypeCode.OperationStandby, OperationLogSenderCode.Station);
                            break;
                    }

                    // Sensor temperatures are read only in the listed states. In OFF or any other
                    // state, the last stored list is left as it was.
                    switch (channelOperationStatusResult.OperationStatus)
                    {
                        case ChannelOperationStatusCode.RUN:
                        case ChannelOperationStatusCode.TEMP:
                        case ChannelOperationStatusCode.TIMER_RUN:
                        case ChannelOperationStatusCode.COOLING:
                        case ChannelOperationStatusCode.NO_TIP:
                            SetSensorTemperature();
                            break;
                    }

                    // The grip ID is read once after start and again after any caught exception,
                    // because every catch below clears isGripRead.
                    if (!isGripRead)
                    {
                        SetGripId();
                        isGripRead = true;
                    }

                    // In TIMER_RUN the remaining count comes from the station. In every other
                    // state, the configured timer value from the channel parameters is shown
                    // instead.
                    switch (channelOperationStatusResult.OperationStatus)
                    {
                        case ChannelOperationStatusCode.TIMER_RUN:
                            var timerCountResult = _com.GetTimerCount();
                            _operationStatus.TimerCount = timerCountResult.TimerCount;
                            break;
                        default:
                            _operationStatus.TimerCount = _channelParameter.Timer;
                            break;
                    }

                    _operationStatus.SettingTemp = _channelParameter.SettingTemp;
                    var isIndividualIdChanged = _operationStatus.IsIndividualIdChanged;

                    // Reaching this point means every query in the cycle succeeded, so the error
                    // state is cleared and the disconnect counter restarts.
                    _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                    disconnectCnt = 0;
                }
                catch (Exception e) when (e is CommunicationErrorException)
                {
                    // Communication errors keep the loop running. LastErrorStatus changes only
                    // when the exception carries a substatus error; otherwise it keeps its
                    // previous value.
                    _logger.Error(e);

                    // ErrorStatusをException経由でStateに伝える
                    if (e is SubStatusErrorException eSub)
                    {
                        _operationStatus.LastErrorStatus = eSub.ErrorStatus;
                    }
                    isGripRead = false;
                }
                catch (Exception e) when (e is DisconnectException)
                {
                    isGripRead = false;
                    // The first disconnect in a row is tolerated and retried. Example: two
                    // disconnects in a row stop the run at the second. The sequence disconnect,
                    // successful cycle, disconnect does not stop it, because the success reset the
                    // counter to 0.
                    disconnectCnt++;
                    if (disconnectCnt < 2)
                    {
                        //切断に失敗したことがない場合は状態をNOT_CONNECTにしない
                        continue;
                    }

                    _logger.Error(e);

                    _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                    _connectedPortName = "";
                    tokenSource.Cancel();
                    throw;
                }
                catch (Exception e)
                {
                    // Unlike in the connect phase, unexpected exceptions here are logged as fatal
                    // but the loop keeps polling.
                    isGripRead = false;
                    _logger.Fatal(e);
                }
            }
        }

        /// <summary>
        /// Applies one station-reported modification. The checks run in order and only the first
        /// matching kind is handled, so a result matching none of them changes nothing.
        /// </summary>
        private void WhenModifyUpdateFile(ModifyResult modifyResult)
        {
            if (modifyResult.IsGripType())
            {
                // A grip change rereads the grip ID first and only then rechecks the
                // auto-calibration state.
                SetGripId();
                _autoCalibration.CheckAutoCalState();
            }
            else if (modifyResult.IsFile())
            {
                // Station-side file changes are reread with the Station sender and logging
                // enabled, unlike the PC-side rereads elsewhere. A file type other than Sys or Chn
                // rereads nothing but still triggers the auto-calibration check.
                if (modifyResult.FileTypeCode == FileTypeCode.Sys)
                {
                    //ChangeStationSetting状態に変更する前に設定の修正を取り込む
                    SetSystemParameterFile(OperationLogSenderCode.Station, true);
                }
                else if (modifyResult.FileTypeCode == FileTypeCode.Chn)
                {
                    SetChannelParameterFile(OperationLogSenderCode.Station, true);
                }
                _autoCalibration.CheckAutoCalState();
            }
            else if (modifyResult.IsMeasTemp())
            {
                // The measured temperature is logged as an auto-calibration reading before it is
                // stored. Leak voltage and tip-earth resistance below are stored without a log
                // entry.
                var temp = _com.GetMeasurementTemperature();
                _operationLogger.Log(OperationLogTypeCode.AutoCalMeasureTemp, temp.MeasurementTemperature, OperationLogSenderCode.Station);
                _modifyResult.MeasurementTemperature = temp.MeasurementTemperature;
            }
            else if (modifyResult.IsLeakVolt())
            {
                var leakvolt = _com.GetLeakVolt();
                _modifyResult.LeakVolt = leakvolt.LeakVolt;
            }
            else if (modifyResult.IsTipEarthRes())
            {
                var tipEarthRes = _com.GetTipEarthResistance();
                _modifyResult.TipEarthResistance = tipEarthRes.TipEarthResistance;
            }
        }

        /// <summary>
        /// 接続したポート名を返す
        /// </summary>
        public string ConnectedPortName
        {
            // Null until the first successful connection, and an empty string after a disconnect.
            get { return _connectedPortName; }
        }

        #endregion

        #region コア処理

        /// <summary>
        /// 機能 : ステーションのID情報を取得し、_operationStatusにセットする
        /// 引数 : なし
        /// 返り値 : なし
        /// </summary>
        private void CheckDeviceId()
        {
            // IndividualId is logged before the equipment check, with null logged as an empty
            // string, so even a rejected station's ID reaches the operation log.
            IdResult idResult = _com.GetId();
            _logger.Info("EquipmentId:" + idResult.EquipmentId);

            _operationLogger.Log(OperationLogTypeCode.StationId, idResult.IndividualId ?? "", OperationLogSenderCode.None);

            // The comparison is exact and case-sensitive. Any other equipment ID throws, and Id
            // and StationVersionInfo are then left unchanged.
            if (!idResult.EquipmentId.Equals("FR850"))
            {
                throw new DeviceIdCheckErrorException("EquipmentId:" + idResult.EquipmentId);
            }

            _operationStatus.Id = idResult.IndividualId;
            _operationStatus.StationVersionInfo = idResult.VersionInformation;
        }


        private void PutIndividualID(string individualId)
        {
            // Rereads the ID after writing it, so _operationStatus.Id holds what the station
            // reports.
            _com.PutId(individualId);
            CheckDeviceId();
        }

        /// <summary>
        /// 操作状態の取得
        /// </summary>
        private OperationStatusResult SetOperationStatus(ErrorStatus error)
        {
            // Records the polled status together with the caller's error value and returns the raw
            // result for further checks.
            var operationStatusResult = _com.GetOperationStatus();
            _operationStatus.OperationStatus    = operationStatusResult.OperationStatus;
            _operationStatus.LastErrorStatus    = error;
            
            return operationStatusResult;
        }
        
        /// <summary>
        /// 鏝の情報を取得
        /// </summary>
        private void SetGripId()
        {
            var result = _com.GetGripId();

            //GRPのフォーマットが半角文字離れのため、挿入する
            _modifyResult.GripId = result.GripId.Insert(2, "-");
            _modifyResult.TemperatureUpdateInterval = result.TemperatureUpdateInterval;
        }
        
        /// <summary>
        /// センサー温度を取得
        /// </summary>
        private void SetSensorTemperature()
        {
            var sensorTempList = _com.GetSensorTemperature(SensorTemperatureGetMode.List).SensorTemperatureList;

            // An empty list counts as no data, so the previous temperature list stays in place.
            if (sensorTempList.Count == 0)
            {
                return;
            }

            _sensorTemperature.TemperatureList = sensorTempList;
        }

        /// <summary>
        /// プリセットボタンの操作状態を設定
        /// </summary>
        private void PutOperationPreset(string presetNumber)
        {
            try
            {
                // The log entry and channel reread happen only after the station accepts the
                // preset. The reread brings _channelParameter in line with the station.
                _com.PutOperationPreset(presetNumber);
                _operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, presetNumber, OperationLogSenderCode.PC);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// SYSファイルのデータを格納
        /// </summary>
        private void SetSystemParameterFile(OperationLogSenderCode sender, bool isOutputLog)
        {
            // Loads the station's system file into _systemParameter. The sender and isOutputLog
            // values are passed on for the operation log.
            FileResultConverter.FileResultSystemParameterConver(_com, _systemParameter, _operationLogger, sender, isOutputLog);
        }

        /// <summary>
        /// SYSファイルの指定したデータをステーションに書き込む
        /// </summary>
        private void PutSystemParameterFile(ISystemParameter parameter)
        {
            try
            {
                // Raised first so the polling loop stops querying while the write and both rereads
                // run. Both exit paths lower it again.
                this.isStatusSkip = true;

                FileResultConverter.PutSystemParameterFile(_com, parameter, _operationLogger);
                // System settings are reread before channel settings because channel conversion
                // reads _systemParameter.TempUnit.
                SetSystemParameterFile(OperationLogSenderCode.PC, false);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }

            isStatusSkip = false;
        }

        private void PutSystemParameterFileForTempmode(ISystemParameter parameter)
        {
            try
            {
                // Same guarded sequence as PutSystemParameterFile, but the write goes through the
                // converter's temperature-mode variant.
                this.isStatusSkip = true;

                FileResultConverter.PutSystemParameterFileForTempmode(_com, parameter, _operationLogger);
                SetSystemParameterFile(OperationLogSenderCode.PC, false);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// システム設定ファイルの読み込み
        /// </summary>
        private void ReadSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            // Parses file text into the given parameter object without contacting the station, so
            // isStatusSkip is not raised.
            FileResultConverter.ReadSystemParameterFile(parameter, fileData, false, _operationLogger, OperationLogSenderCode.PC, true);
        }

        /// <summary>
        /// システム設定ファイルの書き込み
        /// </summary>
        private string WriteSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            try
            {
                // The flag is lowered before the text is returned and again in the catch, so it is
                // down whenever this method exits.
                this.isStatusSkip = true;

                var str = FileResultConverter.WriteSystemParameterFile(parameter, fileData, false);

                isStatusSkip = false;

                return str;
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
        }

        /// <summary>
        /// システム設定ファイルの書き込み
        /// </summary>
        private string WriteSystemParameterSaveFile(ISystemParameter parameter, string fileData)
        {
            try
            {
                // Unlike WriteSystemParameterFile, this conversion leaves isStatusSkip untouched.
                return FileResultConverter.WriteSystemParameterSaveFile(parameter, fileData);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// CHファイルのデータを格納
        /// </summary>
        private void SetChannelParameterFile(OperationLogSenderCode sender, bool isOutputLog)
        {
            // Passes the current system temperature unit, so this must run after any system-file
            // reread to pick up a changed unit.
            FileResultConverter.FileResultChannelParameterConver(_com, _channelParameter, _systemParameter.TempUnit, _operationLogger, sender, isOutputLog);
        }

        /// <summary>
        /// Ch設定ファイルの指定したデータをステーションに書き込む
        /// </summary>
        private void PutChannelParameterFile(IChannelParameter parameter)
        {
            try
            {
                // Guarded like the system-file write: polling pauses during the write and the
                // channel reread, and both exit paths resume it.
                this.isStatusSkip = true;

                FileResultConverter.PutChannelParameterFile(_com, parameter, _operationLogger);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
            
            isStatusSkip = false;

        }

        /// <summary>
        /// Ch設定ファイルの指定したデータをステーションに書き込む
        /// </summary>
        private void PutAutoCalibChannelParameterFile(IChannelParameter parameter)
        {
            try
            {
                this.isStatusSkip = true;

                // Auto-calibration variant of the channel write, with the same pause, reread and
                // resume steps.
                FileResultConverter.PutAutoCalibChannelParameterFile(_com, parameter, _operationLogger);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// チャンネル設定ファイルの読み込み
        /// </summary>
        private void ReadChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            // Converts temperatures using the current system unit. It makes no station access, so
            // polling is not paused.
            FileResultConverter.ReadChannelParameterFile(parameter, fileData, _systemParameter.TempUnit, _operationLogger, OperationLogSenderCode.PC, true);
        }

        /// <summary>
        /// チャンネル設定ファイルの書き込み
        /// </summary>
        private string WriteChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                // Polling pauses only while the file text is being produced.
                this.isStatusSkip = true;

                var str = FileResultConverter.WriteChannelParameterFile(parameter, fileData);

                isStatusSkip = false;

                return str;
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }
        }

        /// <summary>
        /// チャンネル設定ファイルの書き込み
        /// </summary>
        private string WriteChannelParameterSaveFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                return FileResultConverter.WriteChannelParameterSaveFile(parameter, fileData);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// 運転状態の操作
        /// </summary>
        private void PutChangeMode(ChangeModeCode changeMode)
        {
            try
            {
                // Only RUN and COOLING are logged, and only after the station accepts the change.
                // Other modes are sent without a log entry.
                _com.PutChangeMode(changeMode);
                switch (changeMode)
                {
                    case ChangeModeCode.RUN:
                        _operationLogger.Log(OperationLogTypeCode.OperationStart, OperationLogSenderCode.PC);
                        break;
                    case ChangeModeCode.COOLING:
                        _operationLogger.Log(OperationLogTypeCode.OperationCooling, OperationLogSenderCode.PC);
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
    }
}
