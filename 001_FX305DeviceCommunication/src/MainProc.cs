/*
 * Drives the station link in two phases. Run first loops in GetConnectionInformation once a second
 * until the station answers, its ID reads "FX305" and its Sys and Chn files are loaded; it then
 * polls status once a second, following modify notices and reading channel status, sensor
 * temperatures, grip ID and timer into the caller's state objects. The constructor plugs private
 * methods into delegates on those objects, so the caller's setting or ID writes come back here and
 * use the same adapter. While such a write runs, isStatusSkip makes each polling cycle skip its
 * work. Both loops end through the shared cancellation token.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Exceptions;
using FX305_DeviceCommunication.Interface;
using FX305_DeviceCommunication.Results;
using System;
using System.Threading;

namespace FX305_DeviceCommunication
{
    /// <summary>
    /// 定常プロセスの処理
    /// </summary>
    public class MainProc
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
            IModifyResult modifyResult)
        {
            // The constructor is private, so this is the only way to build a MainProc; note that
            // it takes com before logger and passes them on in swapped order.
            return new MainProc(logger, com, sensorTemperature, operationStatus,
                channelInformation, systemParameter, autoCalibration, modifyResult);
        }

        /// <summary>
        /// 定常プロセスの初期化
        /// </summary>
        private MainProc(IDeviceCommunicationLogger logger, IFxCommunicator com,  ISensorTemperature sensorTemperature, IOperationStatusResult operationStatus,
            IChannelParameter channelParameter, ISystemParameter systemParameter, IAutoCalibration autoCalibration,
            IModifyResult modifyResult)
        {
            // The state objects are the caller's own; this class only writes results into them and
            // never creates its own.
            _logger             = logger;
            _sensorTemperature  = sensorTemperature;
            _operationStatus    = operationStatus;
            // The communicator is wrapped here rather than stored as given, so every device call
            // goes through the adapter that locks and checks the status.
            _com                = FxCommunicatorAdapter.Create(com, logger);
            _channelParameter   = channelParameter;
            _systemParameter    = systemParameter;
            _autoCalibration    = autoCalibration;
            _modifyResult       = modifyResult;

            // After this wiring, a call such as _channelParameter.SetChannelParameter(p) runs
            // PutChannelParameterFile here. CheckDeviceId calls
            // _operationStatus.SetStationVersionInfo, so these assignments must be in place before
            // Run.
            _operationStatus.SetIndividualId                = PutIndividualID;
            _operationStatus.SetStationVersionInfo          = SetStationVersionInfo;
            _channelParameter.SetChannelParameter           = PutChannelParameterFile;
            _channelParameter.ReadParameterFile             = ReadChannelParameterFile;
            _channelParameter.WriteParameterFile            = WriteChannelParameterFile;
            _channelParameter.WriteParameterSaveFile        = WriteChannelParameterSaveFile;
            _systemParameter.SetSystemParameter             = PutSystemParameterFile;
            _systemParameter.ReadParameterFile              = ReadSystemParameterFile;
            _systemParameter.WriteParameterFile             = WriteSystemParameterFile;
            _systemParameter.WriteParameterSaveFile         = WriteSystemParameterSaveFile;
            _systemParameter.SetTempMode                    = PutSystemParameterFileForTempmode;
        }

        #endregion

        #region 起動処理

        /// <summary>
        /// 定常プロセスの処理
        /// </summary>
        public void Run(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            // On success this leaves isPortSearch false; after an error during a port search it
            // stays true.
            GetConnectionInformation(tokenSource, cancelToken, ref isPortSearch);

            //返答に失敗している場合は関数を抜ける
            if (isPortSearch)
            {
                // Also reached if isPortSearch was true on entry and cancellation stopped the
                // search before any attempt succeeded.
                return;
            }

            // Also entered when isPortSearch was false on entry and the token was cancelled; the
            // loop then returns after its first sleep.
            SteadyStateProcessLoop(tokenSource, cancelToken);
        }

        /// <summary>
        /// ステーションに接続 
        /// </summary>
        public void GetConnectionInformation(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch)
        {
            // With isPortSearch false, ID and communication errors are logged and retried every
            // second until success or cancellation; with it true, the first such error gives up.
            while (true)
            {
                // The sleep comes before the cancel check, so every attempt, the first included,
                // waits 1000 ms, and cancellation is noticed up to a second late.
                Thread.Sleep(SteadyStateProcessInterval);

                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    // 接続されているかチェック
                    _com.GetOperationStatus();

                    // 装置名が正しいかチェックするメソッドを呼び出す
                    CheckDeviceId();
                    // 機体の名前をチェックしたら設定を更新する
                    SetSystemParameterFile();
                    // Runs after the Sys read because the channel conversion is given
                    // _systemParameter.TempUnit, which that read can update.
                    SetChannelParameterFile();
                    // 接続していたポート名を上書き (before the flag clears: the caller reads it then)
                    _connectedPortName = _com.GetConnectedPortName();
                    // isPortSearchをfalseにしてポートサーチを終了する
                    isPortSearch = false;

                    break;
                }
                catch (Exception e) when (  e is DeviceIdCheckErrorException ||
                                            e is CommunicationErrorException ||
                                            e is DisconnectException)
                {
                    // Only device-ID, communication and disconnect errors arrive here; any other
                    // exception goes to the fatal handler below.
                    _logger.Error(e);

                    // During a port search the first such error ends the search: the token source
                    // is cancelled and isPortSearch stays true, so Run returns without polling.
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
                        // Outside a search a disconnect is final: status becomes PortError, the
                        // port name is cleared, the token is cancelled and the exception goes to
                        // Run's caller. Other errors in this handler fall through and are retried
                        // after the next sleep.
                        _operationStatus.LastErrorStatus = ErrorStatus.PortError;
                        _connectedPortName = "";
                        tokenSource.Cancel();
                        throw;
                    }
                }
                catch (Exception e)
                {
                    // An unrecognised exception is logged as fatal, cancels the token and
                    // propagates, even during a port search.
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
            // Counts disconnects since the last fully successful cycle; only a cycle that reaches
            // the end of the try block resets it.
            int disconnectCnt = 0;

            while (true)
            {
                // As in the connection loop, each cycle sleeps first and then checks cancellation,
                // so the poll period is at least one second.
                Thread.Sleep(SteadyStateProcessInterval);

                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                try
                {
                    // Set while a parameter write is running; continue still goes through the next
                    // sleep and cancel check, so polling pauses in one-second steps until the
                    // write clears the flag.
                    if (isStatusSkip)
                    {
                        continue;
                    }

                    var operationStatusResult = _com.GetOperationStatus();
                    // The main status is stored as soon as it is read, before the sub status is
                    // checked, so it is updated even in cycles that stop early.
                    _operationStatus.OperationStatus = operationStatusResult.OperationStatus;

                    // The sub status decides the cycle: a modify notice fetches the change and
                    // reacts to it, OK goes straight on, and any other value sets PortError and
                    // stops the cycle.
                    if (operationStatusResult.SubStatus == SubStatusCode.MODIFY_OCCURED)
                    {
                        ModifyResult modifyResult = null;

                        modifyResult = _com.GetModify();

                        WhenModifyUpdateFile(modifyResult);
                    }
                    else if (operationStatusResult.SubStatus == SubStatusCode.OK)
                    {
                        //変更点なし
                    }
                    else
                    {
                        //エラー：ここには来ないはず
                        _operationStatus.LastErrorStatus = ErrorStatus.PortError;
                        // An unexpected sub status marks the link PortError and skips the rest
                        // of this cycle without resetting disconnectCnt.
                        continue;
                    }

                    // The remaining reads run only after a sub status of OK or a handled modify
                    // notice.
                    _operationStatus.ChannelStatus = _com.GetChannelOperationStatus().ChannelStatus;

                    // Leaves the stored temperatures as they were if the station returns an empty
                    // list.
                    SetSensorTemperature();

                    // Grip info is read on the first full cycle and again after any error, since
                    // every catch below clears isGripRead; a grip modify notice rereads it
                    // directly.
                    if (!isGripRead)
                    {
                        SetGripId();
                        isGripRead = true;
                    }

                    // SettingTemperature and TempUnit come from the parameter objects as last
                    // loaded, not from a station read in this cycle.
                    _operationStatus.HeaterOperationTime = _com.GetTimerCount().TimerCount;
                    _operationStatus.SettingTemperature = _channelParameter.SettingTemp;
                    _operationStatus.TempUnit = _systemParameter.TempUnit;

                    // Reached only when every step above succeeded; an exception earlier leaves
                    // LastErrorStatus as its handler set it.
                    _operationStatus.LastErrorStatus = ErrorStatus.NoError;
                    disconnectCnt = 0;
                }
                catch (Exception e) when (e is CommunicationErrorException)
                {
                    // A communication error is logged and polling resumes next cycle;
                    // disconnectCnt is left as it was, so the pattern disconnect, communication
                    // error, disconnect counts as two disconnects.
                    _logger.Error(e);

                    // ErrorStatusをException経由でStateに伝える
                    if (e is SubStatusErrorException eSub)
                    {
                        _operationStatus.LastErrorStatus = eSub.ErrorStatus;
                    }
                    // Forces the grip to be reread in the next cycle that gets past the status
                    // checks.
                    isGripRead = false;
                }
                catch (Exception e) when (e is DisconnectException)
                {
                    isGripRead = false;
                    // Example: the first disconnect raises the count to 1 and the next cycle
                    // retries quietly; a second one before any fully successful cycle raises it to
                    // 2, which is logged, sets PortError, cancels and rethrows.
                    disconnectCnt++;
                    if (disconnectCnt < 2)
                    {
                        //切断に失敗したことがない場合は状態をPortErrorにしない
                        continue;
                    }

                    _logger.Error(e);

                    _operationStatus.LastErrorStatus = ErrorStatus.PortError;
                    // After a lost link ConnectedPortName reads empty.
                    _connectedPortName = "";
                    tokenSource.Cancel();
                    throw;
                }
                catch (Exception e)
                {
                    // Other exceptions are logged as fatal, but unlike in the connection phase
                    // polling goes on.
                    isGripRead = false;
                    _logger.Fatal(e);
                }
            }
        }

        /// <summary>
        /// The notice kinds are checked in order and at most one branch runs; a notice that matches
        /// none is ignored.
        /// </summary>
        private void WhenModifyUpdateFile(ModifyResult modifyResult)
        {
            if (modifyResult.IsGripType())
            {
                SetGripId();
                // After a grip change the grip is reread before auto calibration rechecks, so the
                // recheck can see the new grip values.
                _autoCalibration.CheckAutoCalState();
            }
            else if (modifyResult.IsFile())
            {
                // A file of any other type reloads nothing, but auto calibration still rechecks.
                if (modifyResult.FileTypeCode == FileTypeCode.Sys)
                {
                    //ChangeStationSetting状態に変更する前に設定の修正を取り込む
                    SetSystemParameterFile();
                }
                else if (modifyResult.FileTypeCode == FileTypeCode.Chn)
                {
                    SetChannelParameterFile();
                }
                _autoCalibration.CheckAutoCalState();
            }
            else if (modifyResult.IsMeasTemp())
            {
                // The measurement, leak voltage and tip-to-earth values are copied as strings into
                // _modifyResult without being parsed.
                var temp = _com.GetMeasurementTemperature();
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
            // Set once a connection succeeds and cleared to "" after a disconnect; it is null
            // until the first success.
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
            // The equipment ID must equal "FX305" exactly (ordinal, case-sensitive); otherwise
            // DeviceIdCheckErrorException is thrown, which the connection loop logs and retries
            // unless it is searching for a port.
            IdResult idResult = _com.GetId();
            _logger.Info("EquipmentId:" + idResult.EquipmentId);

            if (!idResult.EquipmentId.Equals("FX305"))
            {
                throw new DeviceIdCheckErrorException("EquipmentId:" + idResult.EquipmentId);
            }

            // Id and version are updated only after the check passes; the version goes through the
            // delegate wired in the constructor, which trims it.
            _operationStatus.Id = idResult.IndividualId;
            _operationStatus.SetStationVersionInfo(idResult.VersionInformation);
        }

        /// <summary>
        /// The version field of the ID reply, without its padding
        /// </summary>
        private void SetStationVersionInfo(string versionInformation)
        {
            // Trim removes leading and trailing white space from the version field.
            _operationStatus.StationVersionInfo = versionInformation.Trim();
        }


        /// <summary>
        /// Reached through _operationStatus.SetIndividualId. The ID is read back after the write,
        /// so _operationStatus.Id holds what the station reports, and the equipment name is checked
        /// again, which can throw. Unlike the file writes, this does not set isStatusSkip.
        /// </summary>
        private void PutIndividualID(string individualId)
        {
            _com.PutId(individualId);
            CheckDeviceId();
        }

        
        /// <summary>
        /// 鏝の情報を取得
        /// </summary>
        private void SetGripId()
        {
            // Called at the first full cycle, after errors and on grip modify notices.
            var result = _com.GetGripId();

            //GRPのフォーマットが半角文字離れのため、挿入する
            _modifyResult.GripId = result.GripId.Insert(2, "-");
            // Insert needs a GripId of at least two characters, else it throws; for example "ABCD"
            // becomes "AB-CD".
            _modifyResult.TemperatureUpdateInterval = result.TemperatureUpdateInterval;
        }
        
        /// <summary>
        /// センサー温度を取得
        /// </summary>
        private void SetSensorTemperature()
        {
            // List mode comes first; if it is empty, TemperatureList and DisplayTemperature both
            // keep their old values and no single read is made.
            var sensorTempList = _com.GetSensorTemperature(SensorTemperatureGetMode.List).SensorTemperatureList;

            if (sensorTempList.Count == 0)
            {
                return;
            }

            _sensorTemperature.TemperatureList = sensorTempList;
            // The single reading is the temperature the station shows on its display.
            var display = _com.GetSensorTemperature(SensorTemperatureGetMode.Single).SensorTemperatureList;
            if (display.Count != 0)
            {
                _sensorTemperature.DisplayTemperature = display[0];
            }
        }

        /// <summary>
        /// SYSファイルのデータを格納
        /// </summary>
        private void SetSystemParameterFile()
        {
            // Fills _systemParameter from the station's Sys file; it runs at connect time, after
            // system writes and on a Sys modify notice.
            FileResultConverter.FileResultSystemParameterConver(_com, _systemParameter);
        }

        /// <summary>
        /// SYSファイルの指定したデータをステーションに書き込む
        /// </summary>
        private void PutSystemParameterFile(ISystemParameter parameter)
        {
            // Polling is paused while the station is written and both files are reread; the flag
            // is cleared on both the success and failure paths. The Chn file is reread too because
            // the channel conversion is given the system TempUnit, which this write can change.
            try
            {
                this.isStatusSkip = true;

                FileResultConverter.PutSystemParameterFile(_com, parameter);
                SetSystemParameterFile();
                SetChannelParameterFile();
            }
            catch (Exception e)
            {
                isStatusSkip = false;
                throw e;
            }

            isStatusSkip = false;
        }

        /// <summary>
        /// Same pause and reread as PutSystemParameterFile, but uses the converter's temp-mode
        /// write; it is reached through the SetTempMode delegate.
        /// </summary>
        private void PutSystemParameterFileForTempmode(ISystemParameter parameter)
        {
            try
            {
                this.isStatusSkip = true;

                FileResultConverter.PutSystemParameterFileForTempmode(_com, parameter);
                SetSystemParameterFile();
                SetChannelParameterFile();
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
            // Parses the given text into parameter only, without a station call or pausing
            // polling.
            FileResultConverter.ReadSystemParameterFile(parameter, fileData, false);
        }

        /// <summary>
        /// システム設定ファイルの書き込み
        /// </summary>
        private string WriteSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            // The flag is cleared before the result is returned and also before any exception is
            // rethrown.
            try
            {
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
                // Unlike WriteSystemParameterFile, this leaves isStatusSkip unchanged; the catch
                // only rethrows.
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
        private void SetChannelParameterFile()
        {
            // The channel conversion gets the current system TempUnit, so the Sys file must be
            // loaded first for the units to match.
            FileResultConverter.FileResultChannelParameterConver(_com, _channelParameter, _systemParameter.TempUnit);
        }

        /// <summary>
        /// Ch設定ファイルの指定したデータをステーションに書き込む
        /// </summary>
        private void PutChannelParameterFile(IChannelParameter parameter)
        {
            try
            {
                // Same pause pattern as the system write, but only the Chn file is reread
                // afterwards.
                this.isStatusSkip = true;

                FileResultConverter.PutChannelParameterFile(_com, parameter);
                SetChannelParameterFile();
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
            // Uses _systemParameter.TempUnit rather than the TempUnit of the parameter passed in.
            FileResultConverter.ReadChannelParameterFile(parameter, fileData, _systemParameter.TempUnit);
        }

        /// <summary>
        /// チャンネル設定ファイルの書き込み
        /// </summary>
        private string WriteChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                this.isStatusSkip = true;

                // The flag is cleared before returning and also before rethrowing, as in
                // WriteSystemParameterFile.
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
                // Leaves isStatusSkip unchanged; the catch only rethrows.
                return FileResultConverter.WriteChannelParameterSaveFile(parameter, fileData);
            }
            catch (Exception e)
            {
                throw e;
            }
        }



        #endregion
    }
}
