/*
 * Coordinates a soldering-station GUI with its device runner. It watches the status, temperature,
 * calibration and system-parameter models and routes their property changes into graph updates,
 * CSV logging, dialogs and per-station setting files. Serial ports are found by scanning PnP
 * devices on background tasks, each attempt made through the runner's Run. Auto-calibration runs
 * as a state machine on the calibration model's DisplayState: a stable reading leads to a
 * pass/fail check, optional offset retries, and delayed leak-voltage and tip-earth-resistance
 * steps. The window wires callbacks through the delegate properties at the end, and SetEvent must
 * run once before the subscriptions do anything.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;
using FX305_DeviceCommunication.NotifyPropertyChanged;
using FX305_SolderingStationApp.Dialogs;
using FX305_SolderingStationApp.Exceptions;
using FX305_SolderingStationApp.Interface;
using FX305_SolderingStationApp.Models;

namespace FX305_SolderingStationApp
{
  /// <summary>
  /// Holds the shared models and the runner, and turns model change notifications into device
  /// commands, file writes and dialog calls; Dispose releases the runner.
  /// </summary>
  internal class LogicModel : IDisposable
  {
    /// <summary>
    /// Not readonly because it is replaced by a per-port, per-station-Id setting object when the Id
    /// or connected port changes; the menu and calibration setting references are pointed at the
    /// same object each time.
    /// </summary>
    private IApplicationSetting _applicationSetting;
    /// <summary>
    /// Device runner built in the constructor; Run(port) reports whether a connection on that port
    /// succeeded, and ConnectedPortName is read back after a NoError status.
    /// </summary>
    private readonly MainProcRunner _runner;
    private readonly IDeviceCommunicationLogger _logger;
    //---------------------------------------------------
    private StatusModel _statusModel;
    private ChannelParameterModel _channelParameterModel;
    private GraphModel _graphModel;
    private SystemParameterModel _systemParameterModel;
    private AutoCalibrationModel _autoCalibrationModel;
    private ModelMenuManagement _modelMenuManagement;
    /// <summary>
    /// Its Confirmed flag decides in CheckPasswordConfirmed whether SelectRunMode has to be
    /// invoked.
    /// </summary>
    private PasswordControl _passwordControl;

    /// <summary>
    /// Set to true on a port error so the password check in CheckPasswordConfirmed runs once more
    /// after reconnection; that method clears it again.
    /// </summary>
    public bool IsCheckPassword { get; set; } = true;
    /// <summary>
    /// Non-null only while the not-connected dialog is open, which keeps ShowNotConnectDialog from
    /// opening a second one and lets CloseNotConnectDialog close it.
    /// </summary>
    private NotConnectDialog _notConnectDialog;
    //---------------------------------------------------
    private readonly ModifyResultNotifyPropertyChanged _modifyResultNotifyPropertyChanged =
      new ModifyResultNotifyPropertyChanged();

    /// <summary>
    /// Passed to the runner, which fills TemperatureList and DisplayTemperature; SetEvent
    /// subscribes to both.
    /// </summary>
    private readonly SensorTemperatureNotifyPropertyChanged _temperatureNotifyPropertyChanged =
      new SensorTemperatureNotifyPropertyChanged();

    //---------------------------------------------------
    private decimal _intervalSum;
    /// <summary>
    /// Passed by ref to the auto-save writer together with _intervalSum, so the writer can carry
    /// its file path and interval total across calls; ClearAutoSaveTemp resets both to null and
    /// zero.
    /// </summary>
    private string _autoSaveFilePath;
    //---------------------------------------------------
    private string _selectPort;

    /// <summary>
    /// Both port semaphores start with two slots; callers skip starting a new task once
    /// CurrentCount reaches zero.
    /// </summary>
    private SemaphoreSlim _portSearchSemaphore = new SemaphoreSlim(2);
    private SemaphoreSlim _portSelectSemaphore = new SemaphoreSlim(2);
    /// <summary>
    /// Single slot that keeps more than one close-error/password/restart sequence from being queued
    /// after a NoError status.
    /// </summary>
    private SemaphoreSlim _noneSemaphore = new SemaphoreSlim(1);

    /// <summary>
    /// Starts true, so ShowNotConnectDialog stays silent until a status with NoError or a device
    /// error has cleared it; it is set true again after each dialog closes.
    /// </summary>
    private bool _notConnectedOk = true;

    /// <summary>
    /// An empty string means no port has been adopted since the last port error; the NoError branch
    /// then copies the runner's connected port into the settings.
    /// </summary>
    private string _connectedPortName = "";

    //---------------------------------------------------
    public LogicModel(IApplicationSetting setting, StatusModel statusModel, ChannelParameterModel channelParameterModel, GraphModel graphModel, SystemParameterModel systemParameterModel, AutoCalibrationModel autoCalibrationModel, PasswordControl passwordControl, Action selectRunMode, Func<bool> getConnectDeviceFunc)
    {
      // The parameters are stored as given; the logger and runner are built afterwards from this
      // setting and these models.
      _applicationSetting = setting;
      _statusModel = statusModel;
      _channelParameterModel = channelParameterModel;
      _graphModel = graphModel;
      _systemParameterModel = systemParameterModel;
      _autoCalibrationModel = autoCalibrationModel;
      _passwordControl = passwordControl;
      SelectRunMode = selectRunMode;
      GetConnectDevice = getConnectDeviceFunc;

      // The logger is created first because MainProcRunner.Create takes it as an argument.
      _logger = LoggerGetter.Get(DefaultPaths.LogDirectory, _applicationSetting.LogLevel);
      _runner = MainProcRunner.Create(
        _logger,
        _applicationSetting,
        _temperatureNotifyPropertyChanged,
        statusModel,
        channelParameterModel,
        systemParameterModel,
        autoCalibrationModel,
        _modifyResultNotifyPropertyChanged
        );
    }

    /// <summary>
    /// UserControlの初回起動時に呼ばされるメソッド
    /// </summary>
    public void SetEvent(ModelMenuSetting menuSetting, ModelMenuManagement menuManagement, ModelMenuHelp menuHelp)
    {
      // Shared by the calibration handlers below through closure capture; it is created and
      // cancelled only when DisplayState changes, and its tokens stop pending delayed state
      // changes.
      CancellationTokenSource cancellationTokenSource = null;

      _modelMenuManagement = menuManagement;

      // Pushes the current station Id to the graph and replots it once at startup, before any
      // language change arrives.
      GraphUpdateLanguage();

      menuSetting.Language.PropertyChanged += (sender, e) =>
      {
        switch (e.PropertyName)
        {
          case nameof(menuSetting.Language):
            GraphUpdateLanguage();
            break;
        }
      };

      // Changing the sensor temperature file or the auto-save switch resets the auto-save path and
      // interval total.
      menuManagement.PropertyChanged += (sender, e) =>
      {
        switch (e.PropertyName)
        {
          case nameof(menuManagement.SensorTemperatureFile):
          case nameof(menuManagement.IsSensorTempAutoSave):
            ClearAutoSaveTemp();
            break;
        }
      };

      menuHelp.PropertyChanged += (sender, e) =>
      {
        switch (e.PropertyName)
        {

        }
      };

      // Every status property change first re-evaluates the preset button state, then handles Id
      // and error-status changes.
      _statusModel.PropertyChanged += (sender, e) =>
      {
        UpdateMainWindowState();

        switch (e.PropertyName)
        {
          case nameof(_statusModel.Id):

            // Builds the setting object for the current port and new station Id. Its local
            // settings are moved over only when CopyApplicationSetting reports no difference and
            // the file paths differ; otherwise only the values are synchronized and the current
            // object stays in use.
            IApplicationSetting idSetting = ApplicationSettingReaderWriter.Create(_applicationSetting.PortName, _statusModel.Id);
            if (!CopyApplicationSetting(_applicationSetting, idSetting))
            {
              if(_applicationSetting.LocalSettingFilePath != idSetting.LocalSettingFilePath)
              {
                // The current local data is loaded first so it can be saved into the Id-specific
                // file before the old file is removed.
                _applicationSetting.LoadLocalSettingData();
                idSetting.ForceSaveLocalSettingFile(_applicationSetting.LocalsettingFileData);
                if (idSetting.LocalSettingFilePath != _applicationSetting.LocalSettingFilePath)
                {
                  idSetting.Remove_OldApplicationSettingFile(_applicationSetting.LocalSettingFilePath);
                }

                // Replaces the setting object everywhere it is shared, so later writes go to the
                // Id-specific file.
                _applicationSetting = idSetting;
                _modelMenuManagement.AppSetting = idSetting;
                _autoCalibrationModel.AutoCalibrationSetting.AppSetting = idSetting;
              }
            }
            
            _graphModel.StationId = _statusModel.Id;
            break;

          case nameof(_statusModel.LastErrorStatus):
            // On a port error the password check is re-armed, the adopted port is forgotten, the
            // not-connected dialog is queued on the UI thread, calibration is cleared and the
            // auto-save state is reset; the return skips the final break.
            if (_statusModel.LastErrorStatus == ErrorStatus.PortError)
            {//通信異常時
              //パスワードダイアログを表示する為、フラグON
              IsCheckPassword = true;
              _connectedPortName = "";
              Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
              {
                ShowNotConnectDialog();
              }));
              _autoCalibrationModel.Clear();

              ClearAutoSaveTemp();
              return;
            } else if (_statusModel.LastErrorStatus != ErrorStatus.NoError)
            {//本体エラー発生時
              // A device-side error means the link itself works, so the not-connected dialog is
              // allowed again later, any open one is closed, the password is checked and the graph
              // is stopped.
              _notConnectedOk = false;
              Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
              {
                CloseNotConnectDialog();
              }));

              Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
              {
                CheckPasswordConfirmed();
              }));

              Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
              {
                _graphModel.GraphStopInUpdateError();
              }));

              _autoCalibrationModel.CheckAutoCalState();

            }
            else if (_statusModel.LastErrorStatus == ErrorStatus.NoError)
            {//正常時
              // Only runs on the first NoError after connecting (or after a port error), and only
              // when the saved port differs from the one the runner actually opened; the settings
              // then move to a file for that port and Id.
              if (_connectedPortName == "" && _applicationSetting.PortName != _runner.ConnectedPortName)
              {
                _applicationSetting.PortName = _runner.ConnectedPortName;

                _connectedPortName = _applicationSetting.PortName;

                IApplicationSetting nowDeviceSetting = ApplicationSettingReaderWriter.Create(_applicationSetting.PortName, _statusModel.Id);
                // The return value is ignored here; the copy only makes the new setting object
                // carry the current values before the local data is saved into it.
                CopyApplicationSetting(_applicationSetting, nowDeviceSetting);
                _applicationSetting.LoadLocalSettingData();
                nowDeviceSetting.ForceSaveLocalSettingFile(_applicationSetting.LocalsettingFileData);

                if (nowDeviceSetting.LocalSettingFilePath != _applicationSetting.LocalSettingFilePath)
                {
                  nowDeviceSetting.Remove_OldApplicationSettingFile(_applicationSetting.LocalSettingFilePath);
                }

                _applicationSetting = nowDeviceSetting;
                _modelMenuManagement.AppSetting = nowDeviceSetting;
                _autoCalibrationModel.AutoCalibrationSetting.AppSetting = nowDeviceSetting;
              }

              _notConnectedOk = false;
              Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
              {
                CloseNotConnectDialog();
              }));

              // The CurrentCount check avoids queueing more dispatcher work while one restart is
              // pending; the Wait/Release inside holds the slot for the duration of that sequence.
              if(_noneSemaphore.CurrentCount == 1) Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
              {
                _noneSemaphore.Wait();
                // Closes the graph's error dialog, re-checks the password, then restarts the
                // graph, in that order.
                _graphModel.CloseErrorDialog();
                
                CheckPasswordConfirmed();

                _graphModel.ReStart();
                _noneSemaphore.Release();
              }));
            }

            break;
        }
      };


      _temperatureNotifyPropertyChanged.PropertyChanged += (sender, e) =>
      {
        switch (e.PropertyName)
        {
          case nameof(_temperatureNotifyPropertyChanged.TemperatureList):

            // Converts every string reading to an integer in the current unit; if any entry is
            // null or empty, the whole update is dropped and nothing is displayed, saved or
            // graphed.
            var temperatureList = new List<int>();
            foreach (var temperatureStr in _temperatureNotifyPropertyChanged.TemperatureList)
            {
              if (string.IsNullOrEmpty(temperatureStr))
              {
                return;
              }
              temperatureList.Add(TemperatureConverter.GetTemperatureInt(temperatureStr, _systemParameterModel.TempUnit));
            }

            // The last list entry is treated as the newest reading and becomes the displayed
            // sensor temperature.
            _statusModel.SensorTemperature = temperatureList[temperatureList.Count - 1];

            // Temperatures are saved to CSV only in operating states, and only when the save
            // method is Auto.
            if (_statusModel.OperationStatus != OperationStatusCode.None &&
                _statusModel.OperationStatus != OperationStatusCode.PresetFunction &&
                _statusModel.OperationStatus != OperationStatusCode.SystemParameter &&
                _applicationSetting.SensorTempSaveMethod == SensorTempSaveMethod.Auto)
            {
              // Hands the list to the auto-save writer, which advances _autoSaveFilePath and
              // _intervalSum through ref parameters.
              WriteTipTemperatureCsv(temperatureList);
            }

            if (_graphModel.IsStartGraph)
            {
              _graphModel.SetTempList(temperatureList);
            }
            if(_autoCalibrationModel.DisplayState == AutoCalibrationProgressState.AutoCalibrationStarted)
            {
              // Absolute distance from the set temperature, e.g. set 350 and reading 346 give 4,
              // which the calibration model judges for stability in the current unit.
              var measureTemp = Math.Abs(temperatureList[temperatureList.Count - 1] - _channelParameterModel.SettingTemp);
              var isStable = _autoCalibrationModel.CheckTemperatureStable(measureTemp, _systemParameterModel.TempUnit);

              // Moves on to waiting for a result only when the reading is stable, the station is
              // in Normal operation and no sensor-type switch is in progress; otherwise the next
              // reading tries again.
              if (isStable && _statusModel.OperationStatus == OperationStatusCode.Normal && _statusModel.ChannelStatus != ChannelStatusCode.SwitchingSensorType)
              {
                _autoCalibrationModel.DisplayState = AutoCalibrationProgressState.AutoCalibrationResultWaiting;
              }
            }

            break;

          case nameof(_temperatureNotifyPropertyChanged.DisplayTemperature):
            _statusModel.DisplayTemperature = TemperatureConverter.GetTemperatureInt(_temperatureNotifyPropertyChanged.DisplayTemperature, _systemParameterModel.TempUnit);
            break;


        }
      };

      _modifyResultNotifyPropertyChanged.PropertyChanged += (sender, e) =>
      {
        switch (e.PropertyName)
        {
          case nameof(_modifyResultNotifyPropertyChanged.MeasurementTemperature):
            var temperatureStr = _modifyResultNotifyPropertyChanged.MeasurementTemperature;
            if (string.IsNullOrEmpty(temperatureStr))
            {
              return;
            }
            // The measurement is converted to an integer in the current unit before use in either
            // branch below.
            var temperatureInt = TemperatureConverter.GetTemperatureInt(temperatureStr, _systemParameterModel.TempUnit);

            // Only evaluated while a calibration is waiting for its result; in any other state the
            // measurement is used only for a manual offset change.
            if (_autoCalibrationModel.DisplayState == AutoCalibrationProgressState.AutoCalibrationResultWaiting)//各データを取得してから
            {

              _autoCalibrationModel.MeasurementTemp = temperatureInt;
              _autoCalibrationModel.Offset = _channelParameterModel.TempOffset;

              // Offset that would move the reading onto the set temperature: set 350, measured
              // 345, current offset 2 gives 350 - 345 + 2 = 7. If this leaves the channel's
              // allowed offset range, the calibration fails at once.
              var afterOffset = _channelParameterModel.SettingTemp - temperatureInt + _channelParameterModel.TempOffset;
              if (afterOffset < _channelParameterModel.TempOffsetMin || afterOffset > _channelParameterModel.TempOffsetMax)
              {
                SetResultFail();
                return;
              }

              AutoCalibrationSetting autoCalibrationSetting = _autoCalibrationModel.AutoCalibrationSetting;
              var settingTemp = _channelParameterModel.SettingTemp;
              // Pass window is set temperature plus the min and max limits, inclusive: with limits
              // -5 and +5 and set 350, readings 345 through 355 pass.
              var inRangeMax = temperatureInt <= settingTemp + autoCalibrationSetting.TempCalibrationMaxLim;
              var inRangeMin = settingTemp + autoCalibrationSetting.TempCalibrationMinLim <= temperatureInt;
              var resultPass = inRangeMax && inRangeMin;

              if (resultPass)
              {
                // After a pass, leak voltage is measured first if enabled, otherwise tip-earth
                // resistance, otherwise the result is final; each follow-up step starts after a
                // cancellable delay.
                if (autoCalibrationSetting.IsMeasureLeakVolt)
                {
                  _autoCalibrationModel.SetFirstResultPass();
                  var cancelToken = cancellationTokenSource.Token;
                  Task.Run(() => SetLeakVoltReceiving(cancelToken), cancelToken);

                }
                else if (autoCalibrationSetting.IsMeasureTipEarthRes)
                {
                  _autoCalibrationModel.SetFirstResultPass();
                  var cancelToken = cancellationTokenSource.Token;
                  Task.Run(() => SetTipEarthResReceiving(cancelToken), cancelToken);
                }
                else
                {
                  _autoCalibrationModel.SetResultPass();
                }
              }
              else
              {
                // Allows RetryTimes additional attempts: with RetryTimes 2 the limit is 3, so the
                // calibration fails once AutoCalCount has reached 3.
                var retryTime = autoCalibrationSetting.RetryTimes + 1;
                if (retryTime <= _autoCalibrationModel.AutoCalCount)
                {
                  SetResultFail();
                  return;
                }
                //TempOffset変更処理
                var sendModel = _channelParameterModel.Clone();
                sendModel.TempOffset = afterOffset;
                Task.Run(() => _channelParameterModel.SetChannelParameter(sendModel));
                _autoCalibrationModel.Offset = afterOffset;

                // Returning to Started makes the temperature handler wait again for a stable
                // reading before the next result check; the counter records this retry.
                _autoCalibrationModel.DisplayState = AutoCalibrationProgressState.AutoCalibrationStarted;
                _autoCalibrationModel.AutoCalCount++;
              }
            }
            else if (_statusModel.IsRunningChangeOffSet)//設定オフセットを手動変更したら
            {
              // Manual offset mode shows the suggested offset using the same formula as the
              // calibration branch, as a string.
              _channelParameterModel.SettingTempOffset = (_channelParameterModel.SettingTemp - temperatureInt + _channelParameterModel.TempOffset).ToString();
            }
            break;

          case nameof(_modifyResultNotifyPropertyChanged.TemperatureUpdateInterval):
            decimal interval;
            // An interval that does not parse as a decimal is ignored, leaving the graph interval
            // and auto-save state untouched.
            if (!decimal.TryParse(_modifyResultNotifyPropertyChanged.TemperatureUpdateInterval, out interval))
            {
              return;
            }
            _graphModel.TemperatureUpdateInterval = interval;

            // A new update interval resets the auto-save path and interval total, because both
            // depend on the interval.
            ClearAutoSaveTemp();
            break;
          case nameof(_modifyResultNotifyPropertyChanged.LeakVolt):
            // Leak voltage is accepted only while that step is active; late or unexpected values
            // are ignored.
            if (_autoCalibrationModel.DisplayState == AutoCalibrationProgressState.LeakVoltMeasurementStarted)
            {
              _autoCalibrationModel.LeakVolt = _modifyResultNotifyPropertyChanged.LeakVolt;
              if (_autoCalibrationModel.AutoCalibrationSetting.IsMeasureTipEarthRes)
              {
                // Tip-earth resistance follows after a delay if enabled; otherwise the calibration
                // passes.
                var cancelToken = cancellationTokenSource.Token;
                Task.Run(() => SetTipEarthResReceiving(cancelToken), cancelToken);
              }
              else
              {
                _autoCalibrationModel.SetResultPass();
              }
            }
            break;
          case nameof(_modifyResultNotifyPropertyChanged.TipEarthResistance):
            // Resistance is the last step, so accepting it completes the calibration as a pass.
            if (_autoCalibrationModel.DisplayState == AutoCalibrationProgressState.TipEarthResMeasurementStarted)
            {
              _autoCalibrationModel.TipEarthRes = _modifyResultNotifyPropertyChanged.TipEarthResistance;
              _autoCalibrationModel.SetResultPass();
            }
            break;


        }
      };

      _autoCalibrationModel.PropertyChanged += (sender, e) =>
      {
        if (e.PropertyName == nameof(_autoCalibrationModel.DisplayState))
        {
          switch (_autoCalibrationModel.DisplayState)
          {
            // Entering None cancels any pending delayed step and creates the token source that
            // later steps will use.
            case AutoCalibrationProgressState.None:
              {
                cancellationTokenSource?.Cancel();
                cancellationTokenSource = new CancellationTokenSource();
              }
              break;
            case AutoCalibrationProgressState.CalibrationResultDisplayed:
              // The result CSV is written before the pending delays are cancelled. A non-PASS
              // result puts back the offset saved before calibration, if one was recorded.
              WriteCsv();
              cancellationTokenSource?.Cancel();
              if (_autoCalibrationModel.Result != "PASS" && _autoCalibrationModel.BeforeOffset.HasValue)
              {
                var sendModel = _channelParameterModel.Clone();
                sendModel.TempOffset = _autoCalibrationModel.BeforeOffset.Value;
                Task.Run(() => _channelParameterModel.SetChannelParameter(sendModel));
              }
              break;

          }
        }
      };

      _systemParameterModel.PropertyChanged += (sender, e) =>
      {
        switch (e.PropertyName)
        {
          // A unit change is pushed to the channel, graph and calibration models, then the stored
          // calibration limits are converted only when the setting's unit differs.
          case nameof(_systemParameterModel.TempUnit):

            _channelParameterModel.TempUnit = _systemParameterModel.TempUnit;
            _graphModel.TempUnit = _systemParameterModel.TempUnit;
            _autoCalibrationModel.TempUnit = _systemParameterModel.TempUnit;

            if (_applicationSetting.TempUnit != _systemParameterModel.TempUnit)
            {
              if (_systemParameterModel.TempUnit == TempUnit.Celsius)
              {
                _applicationSetting.TempUnit = TempUnit.Celsius;
                int mod;
                // Converts the limits, which are differences rather than absolute temperatures, so
                // only the 5/9 scale applies with no 32 offset. The parity of the doubled quotient
                // rounds half up: max 10 gives 100/9 = 11, odd, so 50/9 = 5 plus 1 = 6.
                mod = _applicationSetting.TempCalibrationMaxLim * 10 / 9 % 2;
                _applicationSetting.TempCalibrationMaxLim = _applicationSetting.TempCalibrationMaxLim * 5 / 9 + mod;
                // The negative minimum is handled as its magnitude and negated back: min -10 gives
                // mod 1 and ((10*5/9)+1)*-1 = -6.
                mod = -1 * _applicationSetting.TempCalibrationMinLim * 10 / 9 % 2;
                _applicationSetting.TempCalibrationMinLim = ((-1 * _applicationSetting.TempCalibrationMinLim * 5 / 9) + mod) * -1;
              }
              else
              {
                _applicationSetting.TempUnit = TempUnit.Fahrenheit;
                int mod;
                // Same rounding for Celsius to Fahrenheit with the 9/5 scale: max 6 gives 108/5 =
                // 21, odd, so 54/5 = 10 plus 1 = 11; max 5 gives 18, even, so 9.
                mod = _applicationSetting.TempCalibrationMaxLim * 18 / 5 % 2;
                _applicationSetting.TempCalibrationMaxLim = _applicationSetting.TempCalibrationMaxLim * 9 / 5 + mod;
                // Minimum -3 gives -3*-18/5 = 10, even, so mod 0 and (27/5)*-1 = -5.
                mod = _applicationSetting.TempCalibrationMinLim * -18 / 5 % 2;
                _applicationSetting.TempCalibrationMinLim = ((_applicationSetting.TempCalibrationMinLim * -9 / 5) + mod) * -1;
              }
            }
            break;
        }
      };
    }



    /// <summary>
    /// 温度単位変更時に呼ぶメソッド
    /// </summary>
    private void ChangeTempMode(TempUnit unit)
    {
      // Sends a clone with the new unit; the local unit follows through the TempUnit change
      // handler once the system parameter model updates.
      SystemParameterModel sendModel = _systemParameterModel.Clone();
      sendModel.TempUnit = unit;
      Task.Run(() => _systemParameterModel.SetTempMode(sendModel));
    }

    /// <summary>
    /// アプリ選択時に呼ぶメソッド
    /// </summary>
    /// <param name="app"></param>
    private void SelectApplication(SolderingStationApp app)
    {
      // The first argument passed to CloseMainWindow is always true from this path.
      CloseMainWindow(true, app);
    }

    /// <summary>
    /// ポートがnull or 空のときに実行
    /// </summary>
    private void RunWhenIsNullOrEmptySelectSerialPort()
    {
      // Returns without starting a search once both semaphore slots are taken; otherwise the
      // search runs on a thread-pool thread.
      if (_portSearchSemaphore.CurrentCount == 0)
      {
        return;
      }

      Task.Run(() =>
      {
        _portSearchSemaphore.Wait();
        // SearchPort may not return until a connection succeeds, so a running search keeps its
        // slot for that whole time.
        SearchPort();
        _portSearchSemaphore.Release();
      });
    }

    /// <summary>
    /// SerialPortNamesで検索(見つかるまで永続的に検索)
    /// </summary>
    private void SearchPort()
    {
      //一度見つかったらそのポート持続
      //見つからなくなったら再度ポート探索
      //持続的に検索する

      var ports = SerialPort.GetPortNames(); // 現在の接続ポート
      // With no serial ports present at all, the status is set to a port error and the search
      // ends.
      if (ports == null || !ports.Any())
      {
        _statusModel.LastErrorStatus = ErrorStatus.PortError;
        return;
      }
      else if (!String.IsNullOrEmpty(_applicationSetting.PortName) && ports.Contains(_applicationSetting.PortName))
      {
        // The saved port is tried first when it is still listed; if Run fails, the PnP scan below
        // still runs.
        if (_runner.Run(_applicationSetting.PortName))
        {
          return;
        }
      } // 当該ポートがあるかどうか

      // Matches "COM" followed by one to three digits, the first of them 1-9, anywhere in the
      // device name.
      const string pattern = "(COM[1-9][0-9]?[0-9]?)";
      var regex = new Regex(pattern);

			// Enumerates Plug and Play devices through WMI; only entities whose Name matches the
			// pattern and contains "USB" are tried.
			using (var portManagementClass = new ManagementClass("Win32_PnPEntity")) // PnPデバイスコレクション
			using (var instances = portManagementClass.GetInstances())
			foreach (var o in instances)
			{
				var name = o.GetPropertyValue("Name");
				if (name == null)
				{
					continue;
				}

				var nameString = name.ToString();
				if (!regex.IsMatch(nameString) || !(nameString.IndexOf("USB") >= 0))
				{
					continue;
				}

				const string portString = "COM";

				string portName;
				// Cuts the port name from its last "COM": in "USB Serial Device (COM3)" the text
				// from "COM" is "COM3)", 5 characters, so 4 are taken to give "COM3"; "COM12)"
				// takes 5 to give "COM12".
				if (nameString.Length - nameString.LastIndexOf(portString) == 5)
				{
					portName = nameString.Substring(nameString.LastIndexOf(portString), 4);
				}
				else
				{
					portName = nameString.Substring(nameString.LastIndexOf(portString), 5);
				}
				
				// The first USB port that Run connects to is saved as the setting's port name, and
				// the search ends.
				if (_runner.Run(portName))
				{
					_applicationSetting.PortName = portName;
					return;
				}
			}

      // Nothing connected, so a port error is reported, which can queue the not-connected dialog;
      // searching then continues without end.
      _statusModel.LastErrorStatus = ErrorStatus.PortError;

      while (true)
      {
        // Retries the saved port three times per round, skipping an empty name or the "---"
        // placeholder, before rescanning the PnP devices.
        for (var i = 0; i < 3; ++i)
        {
          if (!String.IsNullOrEmpty(_applicationSetting.PortName) && _applicationSetting.PortName != "---" && _runner.Run(_applicationSetting.PortName))
          {
            return;
          }
        }

				// Same USB scan as above, repeated every round so newly attached devices are
				// found.
				using (var portManagementClass = new ManagementClass("Win32_PnPEntity"))
				using (var instances = portManagementClass.GetInstances())
				foreach (var o in instances)
				{
					var name = o.GetPropertyValue("Name");
					if (name == null)
					{
						continue;
					}

					var nameString = name.ToString();
					if (!regex.IsMatch(nameString) || !(nameString.IndexOf("USB") >= 0))
					{
						continue;
					}

					const string portString = "COM";

					string portName;
					if (nameString.Length - nameString.LastIndexOf(portString) == 5)
					{
						portName = nameString.Substring(nameString.LastIndexOf(portString), 4);
					}
					else
					{
						portName = nameString.Substring(nameString.LastIndexOf(portString), 5);
					}

					if (_runner.Run(portName))
					{
						_applicationSetting.PortName = portName;
						return;
					}
				}
			}
    }

    /// <summary>
    /// ポート選択
    /// </summary>
    private void SelectPort()
    {
      try
      {
        // The missing-port exception is only logged; the port selection dialog is shown anyway.
        if (!SerialPort.GetPortNames().Any())
        {
          throw new SerialPortNotFoundException();
        }
      }
      catch (SerialPortNotFoundException ex)
      {
        _logger.Error(ex);
      }

      var portSelector = new PortSelector();
      portSelector.Owner = Application.Current.MainWindow;
      bool? dialogResult = portSelector.ShowDialog();

      if (dialogResult == true)
      {
        _selectPort = portSelector.PortName;
        // Connecting runs on a background task; no new attempt starts while both semaphore slots
        // are taken.
        if (_portSelectSemaphore.CurrentCount == 0) return;
        Task.Run(() =>
        {
          _portSelectSemaphore.Wait();
          ShowPortSelectDialog();
          _portSelectSemaphore.Release();
        });
      }
    }
    //------------------------------------------
    /// <summary>
    /// osに合わせて保存先のフォルダに保存しCSVファイルを出力する
    /// </summary>
    private void WriteCsv()
    {
      // The last argument is the life timer time when that timer is enabled, and the text "OFF"
      // otherwise.
      var writer = AutoCalResultFileWriter.Create(_applicationSetting);
      try
      {
        if (_systemParameterModel.IsLifeTimerEnabled)
        {
          writer.Write(_statusModel.Id,
          _channelParameterModel.SettingTemp,
          _autoCalibrationModel,
          _systemParameterModel.TempUnit,
          _systemParameterModel.SolderTypeParam.ToString(),
          _systemParameterModel.SolderPotSizeParam,
          _systemParameterModel.LifeTimerTime.ToString()
          );
        }
        else
        {
          writer.Write(_statusModel.Id,
          _channelParameterModel.SettingTemp,
          _autoCalibrationModel,
          _systemParameterModel.TempUnit,
          _systemParameterModel.SolderTypeParam.ToString(),
          _systemParameterModel.SolderPotSizeParam,
          "OFF"
          );
        }
      }
      catch (Exception)
      {
        // Exceptions from the writer go back to the caller, here the DisplayState handler.
        throw;
      }
    }

    //------------------------------------------
    /// <summary>
    /// 保存先のフォルダに保存しCSVファイルを出力する
    /// </summary>
    /// <param name="list"></param>
    private void WriteTipTemperatureCsv(List<int> list)
    {
      var writer = TemperatureFileWriter.AutoSaveCreate(_applicationSetting);
      try
      {
        // The writer gets the station Id, current graph interval and the readings; the path and
        // interval total are updated through ref for the next call.
        writer.AutoWrite(_statusModel.Id, _graphModel.TemperatureUpdateInterval, ref _autoSaveFilePath, ref _intervalSum, list);
      }
      catch (Exception)
      {
        throw;
      }
    }

    /// <summary>
    /// UI要素(Button,TextBoxのIsEnabled,IsReadOnly)のメソッドを止める
    /// </summary>
    private void UpdateMainWindowState()
    {
      // The preset button is enabled only when setting changes are allowed, the station is not in
      // None or SystemParameter state and there is no port error.
      _channelParameterModel.CanSelectPresetButton = _statusModel.CanSelectSettingChangeFunction && _statusModel.OperationStatus != OperationStatusCode.None && _statusModel.OperationStatus != OperationStatusCode.SystemParameter && _statusModel.LastErrorStatus != ErrorStatus.PortError;


    }
    /// <summary>
    /// NotConnectDialog表示
    /// </summary>
    private void ShowNotConnectDialog()
    {
      // Shows nothing if the dialog is already open, the main window is hidden, or the flag set
      // after the previous dialog is still true.
      if (_notConnectDialog != null || !Application.Current.MainWindow.IsVisible || _notConnectedOk)
      {
        return;
      }
      // The graph's error processing brackets the modal dialog; EndErrorProcess gets whether Reset
      // was chosen.
      _graphModel.StartErrorProcess();
      _notConnectDialog = new NotConnectDialog();
      _notConnectDialog.Owner = Application.Current.MainWindow;
      _notConnectDialog.ShowDialog();
      _notConnectedOk = true;
      _graphModel.EndErrorProcess(_notConnectDialog.DialogResult == true);
      if (_notConnectDialog.DialogResult == true)
      {//Resetが選ばれたときの処理

        _notConnectDialog = null;
        // After Reset, an open temperature or offset change dialog (only one of them) and the
        // parameter setting dialog are closed through the window's callbacks.
        if (_statusModel.IsRunningChangeTemp)
        {
          CloseTempChangeDialog();
        }
        else if (_statusModel.IsRunningChangeOffSet)
        {
          CloseOffsetChangeDialog();
        }

        if (_statusModel.IsRunningParameterSetting)
        {
          CloseParameterSettingDialog();
        }
        return;
      }
      _notConnectDialog = null;
    }

    /// <summary>
    /// ConnectFailDialog表示
    /// </summary>
    private void ShowConnectFailDialog()
    {
      if (!Application.Current.MainWindow.IsVisible)
      {
        return;
      }
      // Modal dialog owned by the main window; it runs on the UI thread because callers dispatch
      // it there.
      var connectFailDialog = new ConnectFailDialog() { Owner = Application.Current.MainWindow };
      connectFailDialog.ShowDialog();
    }

    /// <summary>
    /// ポート選択の時のConnectFailDialog表示
    /// </summary>
    private void ShowPortSelectDialog()
    {
      // The chosen port is stored before Run and the previous name restored only if Run fails, so
      // a failed choice leaves the old setting.
      var before = _applicationSetting.PortName;
      _applicationSetting.PortName = _selectPort;
      if (_runner.Run(_selectPort))
      {
        return;
      }
      _applicationSetting.PortName = before;

      // The failure dialog is dispatched to the UI thread because this method runs on a background
      // task.
      Task.Run(() => Application.Current.Dispatcher.Invoke(() =>
      {
        ShowConnectFailDialog();
      }));
    }

    /// <summary>
    /// Runs at most once per re-arm: it stops if no check is pending or the window is hidden, and
    /// calls SelectRunMode only when the password has not been confirmed; the flag is cleared
    /// either way.
    /// </summary>
    private void CheckPasswordConfirmed()
    {
      if (!IsCheckPassword || !Application.Current.MainWindow.IsVisible)
      {
        return;
      }
      if (_passwordControl.Confirmed)
      {
        IsCheckPassword = false;
        return;
      }

      SelectRunMode();
      IsCheckPassword = false;
    }

    private void CloseNotConnectDialog()
    {
      _notConnectDialog?.Close();
    }

    /// <summary>
    /// Pushes the station Id again before replotting, so the graph shows current labels.
    /// </summary>
    private void GraphUpdateLanguage()
    {
      _graphModel.StationId = _statusModel.Id;
      _graphModel.RePlotGraph();
    }

    /// <summary>
    /// Resets the auto-save state passed by ref to the writer, so its next call receives a null
    /// path and zero interval total.
    /// </summary>
    private void ClearAutoSaveTemp()
    {
      _intervalSum = 0;
      _autoSaveFilePath = null;
    }


    /// <summary>
    /// 結果不合格とする
    /// </summary>
    private void SetResultFail()
    {
      _autoCalibrationModel.SetResultFail();
    }

    /// <summary>
    /// Waits three seconds on a thread-pool thread, then starts the leak-voltage step unless
    /// calibration was reset or finished meanwhile.
    /// </summary>
    private void SetLeakVoltReceiving(CancellationToken cancelToken)
    {
      Thread.Sleep(3000);

      if (cancelToken.IsCancellationRequested)
      {
        return;
      }

      _autoCalibrationModel.DisplayState = AutoCalibrationProgressState.LeakVoltMeasurementStarted;
    }

    /// <summary>
    /// Same three-second cancellable delay, for the tip-earth resistance step.
    /// </summary>
    private void SetTipEarthResReceiving(CancellationToken cancelToken)
    {
      Thread.Sleep(3000);

      if (cancelToken.IsCancellationRequested)
      {
        return;
      }

      _autoCalibrationModel.DisplayState = AutoCalibrationProgressState.TipEarthResMeasurementStarted;
    }
    
    public void Dispose()
    {
      // The empty using block disposes the runner when it ends.
      using (_runner)
      {
      }
    }

    /// <summary>
    /// 2つのapplicationSettingが持つ共通のプロパティ(いずれも個別設定)を同期させる
    /// </summary>
    /// <param name="sourceSetting"></param>
    /// <param name="destinationSetting"></param>
    /// <returns>2つの設定が異なっていたか</returns>
    private bool CopyApplicationSetting(IApplicationSetting sourceSetting, IApplicationSetting destinationSetting)
    {
      bool isDifferent = false;
      if(destinationSetting.ConnectionTimeout != sourceSetting.ConnectionTimeout)
      {
        destinationSetting.ConnectionTimeout = sourceSetting.ConnectionTimeout;
        isDifferent = true;
      }

      if(destinationSetting.Locale != sourceSetting.Locale)
      {
        destinationSetting.Locale = sourceSetting.Locale;
        isDifferent = true;
      }

      if(destinationSetting.TempUnit != sourceSetting.TempUnit)
      {
        destinationSetting.TempUnit = sourceSetting.TempUnit;
        isDifferent = true;
      }

      if(destinationSetting.ParameterFileLocation != sourceSetting.ParameterFileLocation)
      {
        destinationSetting.ParameterFileLocation = sourceSetting.ParameterFileLocation;
        isDifferent = true;
      }

      if(destinationSetting.AutoCalResultFileLocation != sourceSetting.AutoCalResultFileLocation)
      {
        destinationSetting.AutoCalResultFileLocation = sourceSetting.AutoCalResultFileLocation;
        isDifferent = true;
      }

      if(destinationSetting.SensorTemperatureFileLocation != sourceSetting.SensorTemperatureFileLocation)
      {
        destinationSetting.SensorTemperatureFileLocation = sourceSetting.SensorTemperatureFileLocation;
        isDifferent = true;
      }

      if(destinationSetting.SensorTempSaveMethod != sourceSetting.SensorTempSaveMethod)
      {
        destinationSetting.SensorTempSaveMethod = sourceSetting.SensorTempSaveMethod;
        isDifferent = true;
      }

      if(destinationSetting.SensorTempFileDivisionInterval != sourceSetting.SensorTempFileDivisionInterval)
      {
        destinationSetting.SensorTempFileDivisionInterval = sourceSetting.SensorTempFileDivisionInterval;
        isDifferent = true;
      }

      if(destinationSetting.FunctionWindow != sourceSetting.FunctionWindow)
      {
        destinationSetting.FunctionWindow = sourceSetting.FunctionWindow;
        isDifferent = true;
      }

      if(destinationSetting.DisplayTime != sourceSetting.DisplayTime)
      {
        destinationSetting.DisplayTime = sourceSetting.DisplayTime;
        isDifferent = true;
      }

      if(destinationSetting.TimeScaleInterval != sourceSetting.TimeScaleInterval)
      {
        destinationSetting.TimeScaleInterval = sourceSetting.TimeScaleInterval;
        isDifferent = true;
      }

      if(destinationSetting.MaxDisplayTemperature != sourceSetting.MaxDisplayTemperature)
      {
        destinationSetting.MaxDisplayTemperature = sourceSetting.MaxDisplayTemperature;
        isDifferent = true;
      }

      if(destinationSetting.MinDisplayTemperature != sourceSetting.MinDisplayTemperature)
      {
        destinationSetting.MinDisplayTemperature = sourceSetting.MinDisplayTemperature;
        isDifferent = true;
      }

      if(destinationSetting.TempScaleInterval != sourceSetting.TempScaleInterval)
      {
        destinationSetting.TempScaleInterval = sourceSetting.TempScaleInterval;
        isDifferent = true;
      }

      if(destinationSetting.TempCalibrationMaxLim != sourceSetting.TempCalibrationMaxLim)
      {
        destinationSetting.TempCalibrationMaxLim = sourceSetting.TempCalibrationMaxLim;
        isDifferent = true;
      }

      if(destinationSetting.TempCalibrationMinLim != sourceSetting.TempCalibrationMinLim)
      {
        destinationSetting.TempCalibrationMinLim = sourceSetting.TempCalibrationMinLim;
        isDifferent = true;
      }

      if(destinationSetting.RetryTimes != sourceSetting.RetryTimes)
      {
        destinationSetting.RetryTimes = sourceSetting.RetryTimes;
        isDifferent = true;
      }

      if(destinationSetting.IsMeasureLeakVolt != sourceSetting.IsMeasureLeakVolt)
      {
        destinationSetting.IsMeasureLeakVolt = sourceSetting.IsMeasureLeakVolt;
        isDifferent = true;
      }

      if(destinationSetting.IsMeasureTipEarthRes != sourceSetting.IsMeasureTipEarthRes)
      {
        destinationSetting.IsMeasureTipEarthRes = sourceSetting.IsMeasureTipEarthRes;
        isDifferent = true;
      }

      return isDifferent;
    }

    /// <summary>
    /// Delegates exposed to the window; those with setters are assigned from outside, and those
    /// without call this class's private methods.
    /// </summary>
    public Action RunWhenSelectPortAction => RunWhenIsNullOrEmptySelectSerialPort;
    public Action SelectRunMode { get; set; }
    public Func<bool> GetConnectDevice { get; set; }
    public Action<bool, SolderingStationApp> CloseMainWindow { get; set; }
    public Action CloseTempChangeDialog { get; set; }
    public Action CloseOffsetChangeDialog { get; set; }
    public Action CloseParameterSettingDialog { get; set; }
    /// <summary>
    /// Sends the chosen unit to the device through a cloned system parameter model.
    /// </summary>
    public Action<TempUnit> ChangeTempModeAction => ChangeTempMode;
    public Action<SolderingStationApp> SelectAppAction => SelectApplication;
    /// <summary>
    /// Opens the port selector on the calling thread and attempts the chosen port in the
    /// background.
    /// </summary>
    public Action SelectPortAction => SelectPort;
    public bool FirmUpdate { get; set; }
  }
}
