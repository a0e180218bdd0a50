/*
 * Connects to an FX973 station and then keeps polling it, all through an adapter around
 * IFxCommunicator. The connect phase retries once a second until the station answers, reports the
 * expected equipment ID and has its system and channel parameters read. The steady loop then polls
 * once a second until cancellation or a confirmed disconnect. Each pass copies station state into
 * the shared IOperationStatusResult, IModifyResult, ISensorTemperature and parameter objects, and
 * per-channel error flags decide which channel errors outlive the pass. The constructor hands the
 * parameter objects delegates that call back here to put data to the station; those calls raise
 * isStatusSkip, which makes the loop idle until they finish.
 */
using System;
using System.Collections.Generic;
using System.IO;


using System.Threading;

using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Results;
using FX973_DeviceCommunication.Interface;

using FX973_DeviceCommunication.Exceptions;



namespace FX973_DeviceCommunication
{
    /// <summary>
    /// Instances come only from Create; isChannelStatInit is never cleared once set, so a second
    /// Run on the same instance skips the initial channel status read.
    /// </summary>
    public class MainProc : IMainProc
    {

        /// <summary>
        /// Milliseconds slept before every pass of both the connect loop and the steady loop, so
        /// cancellation is noticed up to about one second late and the station is polled no faster
        /// than once a second.
        /// </summary>
        private const int SteadyStateProcessInterval = 1000;

        /// <summary>
        /// Adapter built in the constructor from the IFxCommunicator given to Create; every station
        /// read and put in this class, including those made by FileResultConverter, goes through
        /// it.
        /// </summary>
        private readonly IFxCommunicatorAdapter _com;
        private readonly ISensorTemperature _sensorTemperature;
        private readonly IOperationStatusResult _operationStatus;

        private readonly IDeviceCommunicationLogger _logger;

        private readonly IChannelParameter _channelParameter;
        private readonly ISystemParameter _systemParameter;
        private readonly IAutoCalibration _autoCalibration;
        private readonly IModifyResult _modifyResult;

        private readonly IOperationLogger _operationLogger;

        /// <summary>
        /// False until the loop has read grip IDs and sensor temperatures once. It is set back to
        /// false on disconnect, on unexpected exceptions, and on communication errors that leave
        /// LastErrorStatus other than NONE, so the next successful pass repeats that first read.
        /// </summary>
        private bool isAlreadyFirstRead = false;
		/// <summary>
		/// True while a put or write reached through the parameter callbacks is running; the steady
		/// loop skips the whole pass whenever it sees it set.
		/// </summary>
		private bool isStatusSkip = false;
		private bool isChannelStatInit = false;
		/// <summary>
		/// Per-channel grip, sensor and heater-drive error flags: while any of a channel's three is
		/// set, the end of a steady pass leaves that channel's ErrorStatus alone instead of
		/// resetting it to NONE.
		/// </summary>
		private bool _channel1GripErrorOccureFlag = false;
		private bool _channel2GripErrorOccureFlag = false;
		private bool _channel3GripErrorOccureFlag = false;
		private bool _channel1SensorErrorOccureFlag = false;
		private bool _channel2SensorErrorOccureFlag = false;
		private bool _channel3SensorErrorOccureFlag = false;
		private bool _channel1HeaterDriveErrorOccureFlag = false;
		private bool _channel2HeaterDriveErrorOccureFlag = false;
		private bool _channel3HeaterDriveErrorOccureFlag = false;
		/// <summary>
		/// Port reported by the adapter after a successful connect; set to an empty string when a
		/// disconnect is confirmed and exposed through ConnectedPortName.
		/// </summary>
		private string _connectedPortName;

		/// <summary>
		/// Factory used in place of the private constructor; note that it passes logger before com,
		/// matching the constructor's parameter order rather than its own.
		/// </summary>
		public static MainProc Create(
																		IFxCommunicator com,
                                                                        IDeviceCommunicationLogger logger,
                                                                        ISensorTemperature sensorTemperature,
		                                                                IOperationStatusResult operationStatus,
																		IChannelParameter channelInformation,
		                                                                ISystemParameter systemParameter,
		                                                                IAutoCalibration autoCalibration,
																		IModifyResult modifyResult,
																		IOperationLogger operationLogger)
        {
            return new MainProc(logger,com,sensorTemperature,operationStatus,
			                    channelInformation,systemParameter,autoCalibration,modifyResult,operationLogger);

        }

		private MainProc(IDeviceCommunicationLogger logger,
						 IFxCommunicator com,
			             ISensorTemperature sensorTemperature,
		                 IOperationStatusResult operationStatus,
						 IChannelParameter channelParameter,
			             ISystemParameter systemParameter,
			             IAutoCalibration autoCalibration,
			             IModifyResult modifyResult,
						 IOperationLogger operationLogger)
        {
            _logger = logger;
			_sensorTemperature = sensorTemperature;
			_operationStatus = operationStatus;
			// Wraps the raw communicator together with both loggers; the raw object is not kept,
			// only this adapter.
			_com = FxCommunicatorAdapter.Create(com,logger,operationLogger);
			_channelParameter = channelParameter;
			_systemParameter = systemParameter;
			_autoCalibration = autoCalibration;
			_modifyResult = modifyResult;
			_operationLogger = operationLogger;

            // From here on, invoking these delegates on the shared status and parameter objects
            // runs the matching private method of this instance, including its station exchange.
            _operationStatus.SetIndividualId = this.PutIndividualID;

            _channelParameter.SetPreset = this.PutOperationPreset;
			_channelParameter.SetChannelParameter = this.PutChannelParameterFile;
            _channelParameter.SetSettingTemp = this.PutSettingTemp;
            _channelParameter.SetTempOffset = this.PutTempOffset;
            _channelParameter.SetChannelSwitch = this.PutChannelSwitch;
            _channelParameter.SetAutoCalibChannelParameter = this.PutAutoCalibChannelParameterFile;
            _channelParameter.ReadParameterFile = this.ReadChannelParameterFile;
            _channelParameter.WriteParameterFile = this.WriteChannelParameterFile;
            _channelParameter.WriteParameterSaveFile = this.WriteChannelParameterSaveFile;

            // System-parameter callbacks; SetSystemParameter, SetActiveChannel and SetTempMode
            // each put to the station and then re-read both system and channel parameters.
            _systemParameter.SetSystemParameter = this.PutSystemParameterFile;
			_systemParameter.SetActiveChannel = this.PutActiveChannel;
            _systemParameter.ReadParameterFile = this.ReadSystemParameterFile;
            _systemParameter.WriteParameterFile = this.WriteSystemParameterFile;
            _systemParameter.WriteParameterSaveFile = this.WriteSystemParameterSaveFile;
            _systemParameter.SetTempMode = this.PutSystemParameterFileForTempmode;

		}

		/// <summary>
		/// Blocks for the whole session: connect phase, connection log entries, then the steady
		/// loop. isPortSearch is passed by reference so the caller learns whether the connect phase
		/// gave up during a port search.
		/// </summary>
		public void Run(CancellationTokenSource tokenSource, CancellationToken cancelToken,ref bool isPortSearch)
		{
			GetConnectionInformation(tokenSource, cancelToken, ref isPortSearch);
			// Still true when isPortSearch was set on entry and no connect succeeded, either
			// because a connection error cancelled the token or because cancellation was already
			// requested; no session is logged then.
			if (isPortSearch==true)
			{
				return;
			}

            _operationLogger.SetPortName( _com.PortName);
            _operationLogger.Log(OperationLogTypeCode.Connected);
			// _operationStatus.Id was filled by CheckDeviceId during the connect phase, so this
			// entry reads as FX973_ followed by the station's individual ID.
			_operationLogger.Log(OperationLogTypeCode.StationId, "FX973_"+_operationStatus.Id, OperationLogSenderCode.None);


			// Returns on cancellation, while a confirmed disconnect rethrows out of Run, so the
			// Disconnected entry below is written only on the cancellation path.
			SteadyStateProcessLoop(tokenSource, cancelToken);

			_operationLogger.Log(OperationLogTypeCode.Disconnected);
		}

		/// <summary>
		/// Retries the connect handshake once a second: a status read, the equipment ID check, then
		/// system and channel parameter refreshes, in that order. Any step failing with a
		/// recognised connection error restarts the whole sequence on the next pass.
		/// </summary>
		public void GetConnectionInformation(CancellationTokenSource tokenSource, CancellationToken cancelToken,ref bool isPortSearch)
		{
			while (true)
			{
				// The sleep also comes before the first attempt, so even an immediate success
				// takes about one second.
				Thread.Sleep(SteadyStateProcessInterval);

				if (cancelToken.IsCancellationRequested)
				{
					return;
				}

				try
				{
					// The returned status is not used here; the call only has to succeed for the
					// sequence to go on.
					_com.GetOperationStatus();
					CheckDeviceId(false);
					// The channel refresh reads _systemParameter.TempUnit, and this system refresh
					// works on _systemParameter, so the two stay in this order.
					SetSystemParameterFile(OperationLogSenderCode.PC, false);
					SetChannelParameterFile(OperationLogSenderCode.PC, false);

					// Reached only when every step succeeded; clearing the flag lets Run go on
					// into the session.
					isPortSearch = false;

					//更新
					_connectedPortName = _com.GetConnectedPortName();

				}
				catch (Exception ex) when (ex is DeviceIdCheckErrorException
								|| ex is CommunicationErrorException
															|| ex is DisconnectException)
				{
					// Expected connection failures are logged at Error level; the branches below
					// then choose between giving up, recording channel errors and retrying.
					_logger.Error(ex);

                    // During a port search one failure is enough: the token is cancelled and the
                    // loop exits with isPortSearch still true, so Run returns without starting a
                    // session.
                    if (isPortSearch)
					{
						tokenSource.Cancel();

						break;
					}

                    // Only a SubStatusErrorException carries a channel and an error status; for
                    // other exceptions this mapping is skipped.
                    SubStatusErrorException sse = ex as SubStatusErrorException;
					if (sse != null)
					{
                        // A null channel leaves every status unchanged; a single channel updates
                        // only its own error status, while All copies the error onto all three
                        // channels and LastErrorStatus.
                        ChannelStatus? channel = sse.ChannelStatus;
						if (channel.HasValue)
						{
							switch (channel)
							{
								case ChannelStatus.CH1:
									_operationStatus.Channel1ErrorStatus = sse.ErrorStatus;
									break;
								case ChannelStatus.CH2:
									_operationStatus.Channel2ErrorStatus = sse.ErrorStatus;
									break;
								case ChannelStatus.CH3:
									_operationStatus.Channel3ErrorStatus = sse.ErrorStatus;
									break;
								case ChannelStatus.All:
									_operationStatus.Channel1ErrorStatus = sse.ErrorStatus;
									_operationStatus.Channel2ErrorStatus = sse.ErrorStatus;
									_operationStatus.Channel3ErrorStatus = sse.ErrorStatus;
									_operationStatus.LastErrorStatus = sse.ErrorStatus;
									break;
							}
						}
					}

					// Outside a port search a disconnect ends the connect phase: LastErrorStatus
					// shows NOT_CONNECT, the port name is cleared, the token is cancelled and the
					// exception propagates out of Run.
					if (ex is DisconnectException)
					{
                        _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;
                        _connectedPortName = "";
						tokenSource.Cancel();

						throw;
					}

					// Other recognised failures are retried on the next one-second pass, with no
					// limit on attempts.
					continue;
				}
				catch (Exception ex)
				{
					// Any other exception is treated as unrecoverable: it is logged as Fatal, the
					// token is cancelled and the exception is rethrown to the caller.
					_logger.Fatal(ex);

					tokenSource.Cancel();

					throw;
				}

				// Success leaves the retry loop.
				break;


			}
		}

        /// <summary>
        /// Polls the connected station once a second until cancellation. Each pass reconciles
        /// channel OFF/RUN with the switches, reads status, handles modification notices, reads IDs
        /// and sensor temperatures, and finally clears channel errors whose flags are all false.
        /// Communication errors are mapped into per-channel statuses and the loop goes on. Two
        /// disconnect failures with no fully successful pass between them cancel the token and
        /// rethrow. Other exceptions are logged and the loop goes on.
        /// </summary>
        void SteadyStateProcessLoop(CancellationTokenSource tokenSource, CancellationToken cancelToken)
        {
            //切断を検出したら終了
            int disconnectCount = 0;

            while (true)
            {
                Thread.Sleep(SteadyStateProcessInterval);

                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }
                try
                {
                    // While a callback-driven put or write holds isStatusSkip, the whole pass is
                    // skipped; continue still goes back through the sleep and the cancellation
                    // check.
                    if (isStatusSkip == true)
                    {
                        continue;

                    }

                    // After the initial status read, a channel switched off in the channel
                    // parameters is shown as OFF and loses its grip and sensor error flags, and a
                    // switched-on channel still showing OFF is shown as RUN. These are local
                    // updates with no station call.
                    if (isChannelStatInit && !this._channelParameter.Channel1Sw && _operationStatus.Channel1OperationStatus != ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel1OperationStatus = ChannelOperationStatusCode.OFF;
                        _channel1GripErrorOccureFlag = false;
                        _channel1SensorErrorOccureFlag = false;
                    }

                    if (isChannelStatInit && this._channelParameter.Channel1Sw && _operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel1OperationStatus = ChannelOperationStatusCode.RUN;
                    }

                    if (isChannelStatInit && !this._channelParameter.Channel2Sw && _operationStatus.Channel2OperationStatus != ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel2OperationStatus = ChannelOperationStatusCode.OFF;
                        _channel2GripErrorOccureFlag = false;
                        _channel2SensorErrorOccureFlag = false;
                    }

                    if (isChannelStatInit && this._channelParameter.Channel2Sw && _operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel2OperationStatus = ChannelOperationStatusCode.RUN;
                    }

                    if (isChannelStatInit && !_channelParameter.Channel3Sw && _operationStatus.Channel3OperationStatus != ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel3OperationStatus = ChannelOperationStatusCode.OFF;
                        _channel3GripErrorOccureFlag = false;
                        _channel3SensorErrorOccureFlag = false;
                    }

                    if (isChannelStatInit && _channelParameter.Channel3Sw && _operationStatus.Channel3OperationStatus == ChannelOperationStatusCode.OFF)
                    {
                        _operationStatus.Channel3OperationStatus = ChannelOperationStatusCode.RUN;
                    }



                    // The status code is copied on every pass, but the vacuum level only while the
                    // station reports running, so the last running value stays in place otherwise.
                    OperationStatusResult opsResult = _com.GetOperationStatus();


                    _operationStatus.OperationStatus = opsResult.OperationStatus;

                    if (opsResult.IsRun())
                    {
                        _operationStatus.VaccumLevel = opsResult.VaccumLevel;

                    }

                    // Stays null when no modification is fetched; the device ID check further down
                    // treats null like a modification that is not an ID change.
                    ModifyResult mr = null;

                    // Modification details are fetched when the station reports MEAS_COMP or flags
                    // a modification, and WhenModifyUpdateFile refreshes whatever that
                    // modification concerns.
                    if (_operationStatus.OperationStatus == OperationStatusCode.MEAS_COMP || opsResult.IsModifyOccured())
                    {
                        mr = _com.GetModify();

                        WhenModifyUpdateFile(mr);
                    }

                    // Runs once per instance. It reads the operation status of channels "01" to
                    // "03", logs RUN/SLEEP/OFF, and turns HEATER_DRIVE_ERR and TRIGGER_ERR into
                    // channel error statuses. Only the heater-drive case also sets a flag, so a
                    // trigger error can be cleared by the end-of-pass reset.
                    if (!isChannelStatInit)
                    {

                        var ch1Status = _com.GetChannelOperationStatus("01");
                        _operationStatus.Channel1OperationStatus = ch1Status.OperationStatus;
                        OutputChannelOperationStatusLog(ch1Status.OperationStatus, ChannelStatus.CH1);

                        var ch2Status = _com.GetChannelOperationStatus("02");
                        _operationStatus.Channel2OperationStatus = ch2Status.OperationStatus;
                        OutputChannelOperationStatusLog(ch2Status.OperationStatus, ChannelStatus.CH2);

                        var ch3Status = _com.GetChannelOperationStatus("03");
                        _operationStatus.Channel3OperationStatus = ch3Status.OperationStatus;
                        OutputChannelOperationStatusLog(ch3Status.OperationStatus, ChannelStatus.CH3);

                        if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.HEATER_DRIVE_ERR)//ヒーター駆動エラー
                        {
                            _operationStatus.Channel1ErrorStatus = ErrorStatus.H_DRIVE;
                            _channel1HeaterDriveErrorOccureFlag = true;
                        }
                        if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.HEATER_DRIVE_ERR)//ヒーター駆動エラー
                        {
                            _operationStatus.Channel2ErrorStatus = ErrorStatus.H_DRIVE;
                            _channel2HeaterDriveErrorOccureFlag = true;
                        }
                        if (_operationStatus.Channel3OperationStatus == ChannelOperationStatusCode.HEATER_DRIVE_ERR)//ヒーター駆動エラー
                        {
                            _operationStatus.Channel3ErrorStatus = ErrorStatus.H_DRIVE;
                            _channel3HeaterDriveErrorOccureFlag = true;
                        }
                        if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.TRIGGER_ERR)
                        {
                            _operationStatus.Channel1ErrorStatus = ErrorStatus.TRIGGER;
                        }
                        if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.TRIGGER_ERR)
                        {
                            _operationStatus.Channel2ErrorStatus = ErrorStatus.TRIGGER;
                        }
                        if (_operationStatus.Channel3OperationStatus == ChannelOperationStatusCode.TRIGGER_ERR)
                        {
                            _operationStatus.Channel3ErrorStatus = ErrorStatus.TRIGGER;
                        }
                        isChannelStatInit = true;
                    }


                    // A pending active-channel change rereads all three channel statuses and then
                    // clears the request, so one change causes one reread; unlike the initial
                    // read, it maps no error statuses.
                    if (_systemParameter.IsActiveChannelChanged == true)
                    {
						var ch1Status = _com.GetChannelOperationStatus("01");
						_operationStatus.Channel1OperationStatus = ch1Status.OperationStatus;
						OutputChannelOperationStatusLog(ch1Status.OperationStatus, ChannelStatus.CH1);

						var ch2Status = _com.GetChannelOperationStatus("02");
						_operationStatus.Channel2OperationStatus = ch2Status.OperationStatus;
						OutputChannelOperationStatusLog(ch2Status.OperationStatus, ChannelStatus.CH2);

						var ch3Status = _com.GetChannelOperationStatus("03");
						_operationStatus.Channel3OperationStatus = ch3Status.OperationStatus;
						OutputChannelOperationStatusLog(ch3Status.OperationStatus, ChannelStatus.CH3);

						_systemParameter.IsActiveChannelChanged = false;

                    }



                    //一度目の見取りの時だけ実施する
                    if (!isAlreadyFirstRead)
                    {

                        // Each channel not in NO_GRIP gets its grip ID and update interval read
                        // and its grip flag cleared. A NO_GRIP channel gets a GRIP error whose
                        // flag keeps it through the end-of-pass reset.
                        if (_operationStatus.Channel1OperationStatus != ChannelOperationStatusCode.NO_GRIP)
                        {
                            SetGripId(ChannelStatus.CH1);
                            _channel1GripErrorOccureFlag = false;
                        }
                        else
                        {
                            _operationStatus.Channel1ErrorStatus = ErrorStatus.GRIP;
                            _channel1GripErrorOccureFlag = true;
                        }
                        if (_operationStatus.Channel2OperationStatus != ChannelOperationStatusCode.NO_GRIP)
                        {
                            SetGripId(ChannelStatus.CH2);
                            _channel2GripErrorOccureFlag = false;
                        }
                        else
                        {
                            _operationStatus.Channel2ErrorStatus = ErrorStatus.GRIP;
                            _channel2GripErrorOccureFlag = true;
                        }
                        if (_operationStatus.Channel3OperationStatus != ChannelOperationStatusCode.NO_GRIP)
                        {
                            SetGripId(ChannelStatus.CH3);
                            _channel3GripErrorOccureFlag = false;
                        }
                        else
                        {
                            _operationStatus.Channel3ErrorStatus = ErrorStatus.GRIP;
                            _channel3GripErrorOccureFlag = true;
                        }
                        // The returned list is not used here; SetSensorTemperature reads the
                        // temperatures again later in the same pass.
                        GetAllSensorTemperature();
                        isAlreadyFirstRead = true;
                    }

                    // After an ID modification, WhenModifyUpdateFile has already run CheckDeviceId
                    // with logging, so this quiet check is skipped; otherwise a station not
                    // reporting FX973 throws here.
                    if (mr == null || mr.IsID() == false)
                    {
                        CheckDeviceId(false);
                    }
                    // Reads temperatures on every pass and may set sensor error flags that the
                    // reset below respects.
                    SetSensorTemperature();

                    // A pass that gets this far counts as healthy: LastErrorStatus is cleared, and
                    // each channel's error status is cleared only when none of its grip, sensor or
                    // heater-drive flags is set. For example, channel 2 with its sensor flag set
                    // keeps SENSOR while channels 1 and 3 go back to NONE.
                    _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                    if (!_channel1GripErrorOccureFlag && !_channel1SensorErrorOccureFlag && !_channel1HeaterDriveErrorOccureFlag)
                    {
                        _operationStatus.Channel1ErrorStatus = ErrorStatus.NONE;
                    }
                    if (!_channel2GripErrorOccureFlag && !_channel2SensorErrorOccureFlag && !_channel2HeaterDriveErrorOccureFlag)
                    {
                        _operationStatus.Channel2ErrorStatus = ErrorStatus.NONE;
                    }
                    if (!_channel3GripErrorOccureFlag && !_channel3SensorErrorOccureFlag && !_channel3HeaterDriveErrorOccureFlag)
                    {
                        _operationStatus.Channel3ErrorStatus = ErrorStatus.NONE;
                    }






                    // A fully successful pass restarts the disconnect confirmation count.
                    disconnectCount = 0;

                }
                catch (Exception ex) when (ex is CommunicationErrorException)
                {
                    // Communication errors are logged and, when they carry a channel, folded into
                    // that channel's statuses; the loop then carries on with the next pass.
                    this._logger.Error(ex);

                    SubStatusErrorException sse = ex as SubStatusErrorException;
                    if (sse != null)
                    {
                            ChannelStatus? channel = sse.ChannelStatus;
                           if (channel.HasValue)
                            {
                                switch (channel)
                                {
                                    case ChannelStatus.CH1:
                                        // A SENSOR error on a channel already in NO_GRIP is
                                        // recorded as GRIP. The recorded error then sets the
                                        // operation status: GRIP gives NO_GRIP and the grip ID
                                        // "NO_GRIP", SENSOR gives NO_TIP, and H_DRIVE and TRIGGER
                                        // give their matching codes.
                                        if (sse.ErrorStatus == ErrorStatus.SENSOR && _operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                                        {
                                            _operationStatus.Channel1ErrorStatus = ErrorStatus.GRIP;
                                        }
                                        else
                                        {
                                            _operationStatus.Channel1ErrorStatus = sse.ErrorStatus;
                                        }
                                        switch (_operationStatus.Channel1ErrorStatus)
                                        {
                                            case ErrorStatus.GRIP:
                                                _operationStatus.Channel1OperationStatus = ChannelOperationStatusCode.NO_GRIP;
                                                _operationStatus.Channel1GripId = "NO_GRIP";
                                                break;
                                            case ErrorStatus.SENSOR:
                                                _operationStatus.Channel1OperationStatus = ChannelOperationStatusCode.NO_TIP;
                                                break;
                                            // H_SHORT keeps this channel's error status as H_SHORT
                                            // and clears LastErrorStatus, so it does not trigger
                                            // the first-read reset below.
                                            case ErrorStatus.H_SHORT:
                                                if (_operationStatus.Channel2ErrorStatus == ErrorStatus.NONE)
                                                {
                                                    _operationStatus.Channel2ErrorStatus = ErrorStatus.NONE;
                                                }
                                                _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                                                break;
                                            case ErrorStatus.H_DRIVE:
                                                _operationStatus.Channel1OperationStatus = ChannelOperationStatusCode.HEATER_DRIVE_ERR;
                                                break;
                                            case ErrorStatus.TRIGGER:
                                                _operationStatus.Channel1OperationStatus = ChannelOperationStatusCode.TRIGGER_ERR;
                                                break;

                                        }
                                        break;
                                    // Channel 2 follows the same mapping as channel 1.
                                    case ChannelStatus.CH2:
                                        if (sse.ErrorStatus == ErrorStatus.SENSOR && _operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                                        {
                                            _operationStatus.Channel2ErrorStatus = ErrorStatus.GRIP;
                                        }
                                        else
                                        {
                                            _operationStatus.Channel2ErrorStatus = sse.ErrorStatus;
                                        }

                                        switch (_operationStatus.Channel2ErrorStatus)
                                        {
                                            case ErrorStatus.GRIP:
                                                _operationStatus.Channel2OperationStatus = ChannelOperationStatusCode.NO_GRIP;
                                                _operationStatus.Channel2GripId = "NO_GRIP";
                                                break;
                                            case ErrorStatus.SENSOR:
                                                _operationStatus.Channel2OperationStatus = ChannelOperationStatusCode.NO_TIP;
                                                break;
                                            case ErrorStatus.H_SHORT:
                                                if (_operationStatus.Channel1ErrorStatus == ErrorStatus.NONE)
                                                {
                                                    _operationStatus.Channel1ErrorStatus = ErrorStatus.NONE;
                                                }
                                                _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                                                break;
                                            case ErrorStatus.H_DRIVE:
                                                _operationStatus.Channel2OperationStatus = ChannelOperationStatusCode.HEATER_DRIVE_ERR;
                                                break;
                                            case ErrorStatus.TRIGGER:
                                                _operationStatus.Channel2OperationStatus = ChannelOperationStatusCode.TRIGGER_ERR;
                                                break;

                                        }

                                        break;
                                    // Channel 3 follows the same mapping as channel 1.
                                    case ChannelStatus.CH3:
                                        if (sse.ErrorStatus == ErrorStatus.SENSOR && _operationStatus.Channel3OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                                        {
                                            _operationStatus.Channel3ErrorStatus = ErrorStatus.GRIP;
                                        }
                                        else
                                        {
                                            _operationStatus.Channel3ErrorStatus = sse.ErrorStatus;
                                        }

                                        switch (_operationStatus.Channel3ErrorStatus)
                                        {
                                            case ErrorStatus.GRIP:
                                                _operationStatus.Channel3OperationStatus = ChannelOperationStatusCode.NO_GRIP;
                                                _operationStatus.Channel3GripId = "NO_GRIP";
                                                break;
                                            case ErrorStatus.SENSOR:
                                                _operationStatus.Channel3OperationStatus = ChannelOperationStatusCode.NO_TIP;
                                                break;
                                            case ErrorStatus.H_SHORT:
                                                if (_operationStatus.Channel1ErrorStatus == ErrorStatus.NONE)
                                                {
                                                    _operationStatus.Channel1ErrorStatus = ErrorStatus.NONE;
                                                }
                                                _operationStatus.LastErrorStatus = ErrorStatus.NONE;
                                                break;
                                            case ErrorStatus.H_DRIVE:
                                                _operationStatus.Channel3OperationStatus = ChannelOperationStatusCode.HEATER_DRIVE_ERR;
                                                break;
                                            case ErrorStatus.TRIGGER:
                                                _operationStatus.Channel3OperationStatus = ChannelOperationStatusCode.TRIGGER_ERR;
                                                break;

                                        }

                                        break;
                                    // A channel-wide error is copied to all three channels and
                                    // LastErrorStatus, which triggers the first-read reset below
                                    // unless the error is NONE.
                                    case ChannelStatus.All:
                                        _operationStatus.Channel1ErrorStatus = sse.ErrorStatus;
                                        _operationStatus.Channel2ErrorStatus = sse.ErrorStatus;
                                        _operationStatus.Channel3ErrorStatus = sse.ErrorStatus;
                                        _operationStatus.LastErrorStatus = sse.ErrorStatus;
                                        break;
                                }

                            }
                    }

                    // LastErrorStatus here holds what this handler, or an earlier failed pass,
                    // left. When it is not NONE, the next successful pass repeats the first-read
                    // steps.
                    if (_operationStatus.LastErrorStatus != ErrorStatus.NONE)
                    {
                        isAlreadyFirstRead = false;
                    }

                }
                catch (Exception ex) when (ex is DisconnectException)
                {
                    // Every disconnect signal forces the first read again, even before the
                    // disconnect is confirmed.
                    isAlreadyFirstRead = false;

                    //切断を検出したときは、数秒ここにくるようにして、切断を確かめたいので
                    disconnectCount++;

                    // Worked count: the first DisconnectException raises the count to 1 and the
                    // pass is retried a second later. A second one, with no fully successful pass
                    // in between, reaches 2 and ends the session.
                    if (disconnectCount < 2) continue;
                    this._logger.Error(ex);
                    // A confirmed disconnect marks LastErrorStatus and all three channels
                    // NOT_CONNECT, clears the port name, cancels the shared token and rethrows out
                    // of Run.
                    _operationStatus.LastErrorStatus = ErrorStatus.NOT_CONNECT;

                    _operationStatus.Channel1ErrorStatus = ErrorStatus.NOT_CONNECT;
                    _operationStatus.Channel2ErrorStatus = ErrorStatus.NOT_CONNECT;
                    _operationStatus.Channel3ErrorStatus = ErrorStatus.NOT_CONNECT;
                    _connectedPortName = "";
                    tokenSource.Cancel();

                    throw;
                }
                catch (Exception ex)
                {
                    // Unexpected exceptions are logged as Fatal but do not stop the loop; the next
                    // successful pass repeats the first read.
                    isAlreadyFirstRead = false;

                    this._logger.Fatal(ex);
                }

            }
        }

        /// <summary>
        /// Handles the one modification kind the station reported, checked in the order ID, channel
        /// state, grip type, file, measured temperature, leak voltage and tip-earth resistance. The
        /// first kind that matches is handled and the rest are skipped.
        /// </summary>
        void WhenModifyUpdateFile(ModifyResult modifyResult)
        {
            IdResult idResult;
            // An ID change is read with logging, and the returned IdResult is reused for the
            // active channel so the ID is read only once; auto-calibration state is rechecked
            // afterwards.
            if (modifyResult.IsID())
            {
                idResult = CheckDeviceId(true);
                SetActiveChannel(idResult);


                _autoCalibration.CheckAutoCalState();
            }
            else if (modifyResult.IsChannelState())
            {
					// Channel numbers other than "01" to "03" cause no update. For a listed
					// channel, the fresh status sets the error. NO_GRIP sets GRIP and its flag.
					// OFF turns the switch off and clears the grip flag. Any other status turns
					// the switch on. HEATER_DRIVE_ERR sets H_DRIVE with its flag and clears the
					// grip flag. TRIGGER_ERR sets TRIGGER with no flag, so the end-of-pass reset
					// can clear it.
					switch (modifyResult.ChannelNumber)
					{
						case "01":
							SetChannelStatus(ChannelStatus.CH1);
							if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.NO_GRIP)
							{
								_operationStatus.Channel1ErrorStatus = ErrorStatus.GRIP;
								_channel1GripErrorOccureFlag = true;
							}
							if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.OFF)
							{
								// The channel switch is written back from the station's state, and
								// it drives the OFF/RUN reconciliation at the top of the next
								// pass.
								_channelParameter.Channel1Sw = false;
								_channel1GripErrorOccureFlag = false;
							}
							else
							{
								_channelParameter.Channel1Sw = true;
							}
							if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.HEATER_DRIVE_ERR)//ヒーター駆動エラー
							{
								_operationStatus.Channel1ErrorStatus = ErrorStatus.H_DRIVE;
								_channel1HeaterDriveErrorOccureFlag = true;
								_channel1GripErrorOccureFlag = false;
							}
							if (_operationStatus.Channel1OperationStatus == ChannelOperationStatusCode.TRIGGER_ERR)
							{
								_operationStatus.Channel1ErrorStatus = ErrorStatus.TRIGGER;
                            }
							break;
						case "02":
							SetChannelStatus(ChannelStatus.CH2);
							if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.NO_GRIP)
							{
								_operationStatus.Channel2ErrorStatus = ErrorStatus.GRIP;
								_channel2GripErrorOccureFlag = true;
							}
							if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.OFF)
							{
								_channelParameter.Channel2Sw = false;
								_channel2GripErrorOccureFlag = false;
							}
							else
							{
								_channelParameter.Channel2Sw = true;
							}
							if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.HEATER_DRIVE_ERR)//ヒーター駆動エラー
							{
								_operationStatus.Channel2ErrorStatus = ErrorStatus.H_DRIVE;
								_channel2HeaterDriveErrorOccureFlag = true;
								_channel2GripErrorOccureFlag = false;
							}
							if (_operationStatus.Channel2OperationStatus == ChannelOperationStatusCode.TRIGGER_ERR)
							{
								_operationStatus.Channel2ErrorStatus = ErrorStatus.TRIGGER;
                            }
							break;
						case "03":
							SetChannelStatus(ChannelStatus.CH3);
							if (_operationStatus.Channel3OperationStatus == ChannelOperationStatusCode.NO_GRIP)
							{
								_operationStatus.Channel3ErrorStatus = ErrorStatus.GRIP;
								_channel3GripErrorOccureFlag = true;
							}
							if (_operationStatus.Channel3OperationStatus == ChannelOperationStatusCode.OFF)
							{
								_channelParameter.Channel3Sw = false;
								_channel3GripErrorOccureFlag = false;
							}
							else
							{
								_channelParameter.Channel3Sw = true;
							}
							if (_operationStatus.Channel3OperationStatus == ChannelOperationStatusCode.HEATER_DRIVE_ERR)//ヒーター駆動エラー
							{
								_operationStatus.Channel3ErrorStatus = ErrorStatus.H_DRIVE;
								_channel3HeaterDriveErrorOccureFlag = true;
								_channel3GripErrorOccureFlag = false;
							}
							if (_operationStatus.Channel3OperationStatus == ChannelOperationStatusCode.TRIGGER_ERR)
							{
								_operationStatus.Channel3ErrorStatus = ErrorStatus.TRIGGER;
                            }
							break;
					}
            }
            else if (modifyResult.IsGripType())
            {
					// A grip change rereads that channel's grip ID and rechecks auto-calibration.
					// Afterwards the ID is read quietly to refresh the active channel, even when
					// the channel number matched no case.
					switch (modifyResult.ChannelNumber)
                    {
                        case "01":
                            SetGripId(ChannelStatus.CH1);
                            _autoCalibration.CheckAutoCalState();
                            break;
                        case "02":
                            SetGripId(ChannelStatus.CH2);
                            _autoCalibration.CheckAutoCalState();
                            break;
                        case "03":
                            SetGripId(ChannelStatus.CH3);
                            _autoCalibration.CheckAutoCalState();
                            break;

                    }

                    idResult = CheckDeviceId(false);
                    SetActiveChannel(idResult);
            }
            else if (modifyResult.IsFile())
            {

                    // Station-side file changes are pulled into the matching parameter object with
                    // logging and Station as sender. A file type other than Sys or Chn pulls
                    // nothing, but auto-calibration is still rechecked.
                    if (modifyResult.FileTypeCode == FileTypeCode.Sys)
                    {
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

                    // The measured temperature is logged as an auto-calibration entry and copied,
                    // with its measuring channel, into the shared modify result.
                    MeasurementTemperatureResult temp = _com.GetMeasurementTemperature();




                    _operationLogger.Log(OperationLogTypeCode.AutoCalMeasureTemp, temp.MeasurementTemperature, OperationLogSenderCode.Station);




                    _modifyResult.MeasureChannel = temp.MeasureChannel;
                    _modifyResult.MeasurementTemperature = temp.MeasurementTemperature;
            }
            else if (modifyResult.IsLeakVolt())
            {

                    // Leak voltage and, in the next branch, tip-earth resistance are copied with
                    // their measuring channel into the shared modify result, with no log entry.
                    LeakVoltResult volt = _com.GetLeakVolt();
                    _modifyResult.MeasureChannel = volt.MeasureChannel;
                    _modifyResult.LeakVolt = volt.LeakVolt;
            }
            else if (modifyResult.IsTipEarthRes())
            {

                    TipEarthResistanceResult earth = _com.GetTipEarthResistance();
                    _modifyResult.MeasureChannel = earth.MeasureChannel;
                    _modifyResult.TipEarthResistance = earth.TipEarthResistance;
            }
        
        }

        /// <summary>
        /// Null until the first successful connect, and an empty string after a confirmed
        /// disconnect.
        /// </summary>
        public string ConnectedPortName
        {
            get
            {
                return _connectedPortName;
            }
        }

        /// <summary>
        /// Reads the station ID and logs the equipment ID at Info level; when asked, it also writes
        /// a StationId entry formed as equipment ID, underscore, individual ID. The equipment ID
        /// must equal "FX973" exactly, an ordinal, case-sensitive match, or
        /// DeviceIdCheckErrorException is thrown before any shared state changes.
        /// </summary>
        private IdResult CheckDeviceId(bool isOutputLog)
        {
            IdResult idResult = _com.GetId();

            this._logger.Info("EquipmentId:" + idResult.EquipmentId);

            if (isOutputLog)
            {
                _operationLogger.Log(OperationLogTypeCode.StationId, idResult.EquipmentId+"_"+idResult.IndividualId, OperationLogSenderCode.None);
            }

            if (!idResult.EquipmentId.Equals("FX973"))
            {
                throw new DeviceIdCheckErrorException("EquipmentId:" + idResult.EquipmentId);
            }
            // Only a matching ID updates the individual ID, the version information and the active
            // and selected channels.
            _operationStatus.Id = idResult.IndividualId;
            _operationStatus.StationVersionInfo = idResult.VersionInformation;
            _systemParameter.ActiveChannel = idResult.ActiveChannel;
            _systemParameter.SelectChannel = idResult.SelectChannel;

            return idResult;

        }

        /// <summary>
        /// Puts the new individual ID, then reads the ID back with logging, so _operationStatus
        /// shows what the station now reports; if the station then does not report FX973, this
        /// throws.
        /// </summary>
        private void PutIndividualID(string individualId)
        {
            _com.PutId(individualId);
            this.CheckDeviceId(true);

        }

        /// <summary>
        /// Passing an IdResult avoids a second GetId, while null reads the ID afresh; only
        /// ActiveChannel is taken over.
        /// </summary>
        private void SetActiveChannel(IdResult idResult = null)
        {
            IdResult id = idResult == null ? _com.GetId() : idResult;
            _systemParameter.ActiveChannel = id.ActiveChannel;
        }



        /// <summary>
        /// Rereads the operation status of the selected channel(s), copies it into both the modify
        /// result and the operation status, and logs RUN/SLEEP/OFF. NO_GRIP sets the grip ID to
        /// "NO_GRIP" and empties the update interval; any other status clears the channel's grip
        /// error flag.
        /// </summary>
        private void SetChannelStatus(ChannelStatus ch)
        {
            ChannelOperationStatusResult result;

            // ChannelStatus.All selects all three channels; CH1, CH2 and CH3 select only one.
            if (ch == ChannelStatus.CH1 || ch == ChannelStatus.All)
            {
                result = _com.GetChannelOperationStatus("01");
                _modifyResult.Channel1OperationStatus = result.OperationStatus;
                _operationStatus.Channel1OperationStatus = result.OperationStatus;
                OutputChannelOperationStatusLog(result.OperationStatus, ChannelStatus.CH1);
                if (result.OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                {
                    _operationStatus.Channel1GripId = "NO_GRIP";
                    _operationStatus.Channel1TemperatureUpdateInterval = "";
                }
                else
                {
                    _channel1GripErrorOccureFlag = false;
                }
            }

            if (ch == ChannelStatus.CH2 || ch == ChannelStatus.All)
            {
                result = _com.GetChannelOperationStatus("02");
                _modifyResult.Channel2OperationStatus = result.OperationStatus;
                _operationStatus.Channel2OperationStatus = result.OperationStatus;
                OutputChannelOperationStatusLog(result.OperationStatus, ChannelStatus.CH2);
                if (result.OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                {
                    _operationStatus.Channel2GripId = "NO_GRIP";
                    _operationStatus.Channel2TemperatureUpdateInterval="";
                }
                else
                {
                    _channel2GripErrorOccureFlag = false;
                }
            }
            if (ch == ChannelStatus.CH3 || ch == ChannelStatus.All)
            {
                result = _com.GetChannelOperationStatus("03");
                _modifyResult.Channel3OperationStatus = result.OperationStatus;
                _operationStatus.Channel3OperationStatus = result.OperationStatus;
                OutputChannelOperationStatusLog(result.OperationStatus, ChannelStatus.CH3);
                if (result.OperationStatus == ChannelOperationStatusCode.NO_GRIP)
                {
                    _operationStatus.Channel3GripId = "NO_GRIP";
                    _operationStatus.Channel3TemperatureUpdateInterval = "";
                }
                else
                {
                    _channel3GripErrorOccureFlag = false;
                }

            }

        }

        /// <summary>
        /// Reads the grip ID of the selected channel(s) and stores it in both the modify result and
        /// the operation status. A real ID gets a hyphen after its second character, so "AB123"
        /// becomes "AB-123"; "NO_GRIP" is stored unchanged. An ID shorter than two characters makes
        /// Insert throw ArgumentOutOfRangeException.
        /// </summary>
        private void SetGripId(ChannelStatus ch)
        {
            GripIdResult gripID;

            if (ch == ChannelStatus.CH1 || ch == ChannelStatus.All)
            {
                gripID = _com.GetGripId("01");

                if (gripID.GripId != "NO_GRIP")
                {
                    _modifyResult.Channel1GripId = gripID.GripId.Insert(2, "-");
                }
                else
                {
                    _modifyResult.Channel1GripId = gripID.GripId;
                }

                _modifyResult.Channel1TemperatureUpdateInterval = gripID.TemperatureUpdateInterval;



                // The operation status takes the hyphenated text from the modify result, so both
                // hold the same string.
                _operationStatus.Channel1GripId = _modifyResult.Channel1GripId;
                _operationStatus.Channel1TemperatureUpdateInterval = gripID.TemperatureUpdateInterval;
            }
            if (ch == ChannelStatus.CH2 || ch == ChannelStatus.All)
            {
                gripID = _com.GetGripId("02");

                if (gripID.GripId != "NO_GRIP")
                {
                    _modifyResult.Channel2GripId = gripID.GripId.Insert(2, "-");
                }
                else
                {
                    _modifyResult.Channel2GripId = gripID.GripId;
                }

                _modifyResult.Channel2TemperatureUpdateInterval= gripID.TemperatureUpdateInterval;

                _operationStatus.Channel2GripId = _modifyResult.Channel2GripId;
                _operationStatus.Channel2TemperatureUpdateInterval = gripID.TemperatureUpdateInterval;
            }
            if (ch == ChannelStatus.CH3 || ch == ChannelStatus.All)
            {
                gripID = _com.GetGripId("03");

                if (gripID.GripId != "NO_GRIP")
                {
                    _modifyResult.Channel3GripId = gripID.GripId.Insert(2, "-");
                }
                else
                {
                    _modifyResult.Channel3GripId = gripID.GripId;
                }

                _modifyResult.Channel3TemperatureUpdateInterval = gripID.TemperatureUpdateInterval;

                _operationStatus.Channel3GripId = _modifyResult.Channel3GripId;
                _operationStatus.Channel3TemperatureUpdateInterval = gripID.TemperatureUpdateInterval;
            }
        }

        /// <summary>
        /// Raises isStatusSkip for the read and clears it in finally, including when the read
        /// throws; the exception is rethrown unchanged.
        /// </summary>
        private List<Tuple<string, string>> GetAllSensorTemperature()
        {
            try
            {
                this.isStatusSkip = true;

                return _com.GetAllSensorTemperature();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.isStatusSkip = false;
            }
        }

		/// <summary>
		/// Sorts the latest temperature readings by sensor number, publishes the six lists, and
		/// flags a channel's sensor error when the newest reading of a sensor its grip uses starts
		/// with 'B'.
		/// </summary>
		private void SetSensorTemperature()
		{
			List<Tuple<string, string>> TempAll = GetAllSensorTemperature();
			// An empty read leaves the previously published lists and the sensor flags as they
			// were.
			if (TempAll.Count == 0)
			{
				return;
			}

			List<string> ch1Temp1 = new List<string>();
			List<string> ch1Temp2 = new List<string>();
			List<string> ch2Temp1 = new List<string>();
			List<string> ch2Temp2 = new List<string>();
			List<string> ch3Temp1 = new List<string>();
			List<string> ch3Temp2 = new List<string>();
			// Readings with a null or empty value, or a sensor number outside "01" to "06", are
			// dropped. Odd numbers go to a channel's first sensor and even numbers to its second,
			// so "03" is channel 2 sensor 1 and "04" is channel 2 sensor 2.
			foreach (var item in TempAll)
			{
				string temp = item.Item2;
				if (!(string.IsNullOrEmpty(temp)))
				{
					switch (item.Item1)
					{
						case "01":
							ch1Temp1.Add(temp);
							break;
						case "02":
							ch1Temp2.Add(temp);
							break;
						case "03":
							ch2Temp1.Add(temp);
							break;
						case "04":
							ch2Temp2.Add(temp);
							break;
						case "05":
							ch3Temp1.Add(temp);
							break;
						case "06":
							ch3Temp2.Add(temp);
							break;
					}
				}
			}

            _sensorTemperature.TemperatureList = ch1Temp1;
            _sensorTemperature.Sensor2TempList = ch1Temp2;
            _sensorTemperature.Channel2TemperatureList = ch2Temp1;
            _sensorTemperature.Sensor2Channel2TemperatureList = ch2Temp2;
            _sensorTemperature.Channel3TemperatureList = ch3Temp1;
            _sensorTemperature.Sensor2Channel3TemperatureList = ch3Temp2;

            // Sensor 1 is checked whenever the channel's grip sensor code is not NONE, and sensor
            // 2 only for SENSOR2. Because of ||, sensor 2 is examined only when sensor 1 did not
            // flag. Example: under SENSOR2, a sensor 1 latest reading not starting with 'B' and a
            // sensor 2 latest reading starting with 'B' flags the channel. An empty checked list
            // makes the index throw, and the loop's general catch logs it.
            var ch1ErrorFlag = (_operationStatus.Channel1GripSensor != GripSensorCode.NONE && ch1Temp1[ch1Temp1.Count - 1][0] == 'B')
                               || (_operationStatus.Channel1GripSensor == GripSensorCode.SENSOR2 && ch1Temp2[ch1Temp2.Count - 1][0] == 'B');

            var ch2ErrorFlag = (_operationStatus.Channel2GripSensor != GripSensorCode.NONE && ch2Temp1[ch2Temp1.Count - 1][0] == 'B')
                               || (_operationStatus.Channel2GripSensor == GripSensorCode.SENSOR2 && ch2Temp2[ch2Temp2.Count - 1][0] == 'B');

            var ch3ErrorFlag = (_operationStatus.Channel3GripSensor != GripSensorCode.NONE && ch3Temp1[ch3Temp1.Count - 1][0] == 'B')
                               || (_operationStatus.Channel3GripSensor == GripSensorCode.SENSOR2 && ch3Temp2[ch3Temp2.Count - 1][0] == 'B');

            // A flagged channel gets SENSOR plus a flag that holds it through the end-of-pass
            // reset. An unflagged channel only loses the flag, and that reset clears its status if
            // the other flags are false too.
            if (ch1ErrorFlag)
            {
                _operationStatus.Channel1ErrorStatus = ErrorStatus.SENSOR;
                _channel1SensorErrorOccureFlag = true;
            }
            else
            {
                _channel1SensorErrorOccureFlag = false;
            }

            if (ch2ErrorFlag)
            {
                _operationStatus.Channel2ErrorStatus = ErrorStatus.SENSOR;
                _channel2SensorErrorOccureFlag = true;
            }
            else
            {
                _channel2SensorErrorOccureFlag = false;
            }
            if (ch3ErrorFlag)
            {
                _operationStatus.Channel3ErrorStatus = ErrorStatus.SENSOR;
                _channel3SensorErrorOccureFlag = true;
            }
            else
            {
                _channel3SensorErrorOccureFlag = false;
            }





        }

        //パラメータ系

        private void PutOperationPreset(string channelNumber, string presetNumber)
        {

            // Puts the preset, logs it with PC as sender, then quietly re-reads channel
            // parameters; unlike the other put callbacks it does not raise isStatusSkip.
            _com.PutOperationPreset(channelNumber, presetNumber);
            _operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, presetNumber, OperationLogSenderCode.PC);
            SetChannelParameterFile(OperationLogSenderCode.PC, false);
        }

        #region システムパラメータ


        /// <summary>
        /// システムパラメータ.xmlの更新
        ///    ･FXのシステムパラメータ を
        ///    ･システムパラメータ.xmlに反映させる
        /// </summary>
        void SetSystemParameterFile(OperationLogSenderCode sender, bool isOutputLog)
        {

            // Reads the station's system parameters into _systemParameter through the adapter,
            // passing the sender and the log switch on to the converter with the operation logger.
            FileResultConverter.FileResultSystemParameterConver(_com, _systemParameter, _operationLogger, sender, isOutputLog);

        }

        /// <summary>
        /// FX-973に、システムパラメータXMLファイルの情報をputする
        /// </summary>
        /// <param name="parameter"></param>
        void PutSystemParameterFile(ISystemParameter parameter)
        {

            // Pattern shared by the put callbacks: raise isStatusSkip, put through
            // FileResultConverter, re-read the affected parameters, and lower the flag on both the
            // success and the failure path before the exception reaches the caller.
            try
            {
                this.isStatusSkip = true;

                FileResultConverter.PutSystemParameterFile(_com, parameter, _operationLogger);


                // System parameters are re-read before channel parameters, the same order as in
                // the connect phase.
                SetSystemParameterFile(OperationLogSenderCode.PC, false);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {

                this.isStatusSkip = false;
                throw e;
            }
            this.isStatusSkip = false;

        }

        /// <summary>
        /// FX-973に、システム設定.xmlファイルのヘッダ＜ActiveChannel＞の情報をputする
        /// </summary>
        /// <param name="parameter"></param>
        void PutActiveChannel(ISystemParameter parameter)
        {

            try
            {
                this.isStatusSkip = true;

                // Same raise, put, re-read and lower sequence as PutSystemParameterFile, putting
                // only the active-channel information.
                FileResultConverter.PutActiveChannel(_com, parameter, _operationLogger);


                SetSystemParameterFile(OperationLogSenderCode.PC, false);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {

                this.isStatusSkip = false;
                throw e;
            }
            this.isStatusSkip = false;

        }



        void PutSystemParameterFileForTempmode(ISystemParameter parameter)
        {
            try
            {
                this.isStatusSkip = true;

                // Temperature-mode put, followed by the same re-read of system then channel
                // parameters.
                FileResultConverter.PutSystemParameterFileForTempmode(_com, parameter, _operationLogger);


                SetSystemParameterFile(OperationLogSenderCode.PC, false);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {

                this.isStatusSkip = false;
                throw e;
            }
            this.isStatusSkip = false;

        }


        /// <summary>
        /// システムパラメータ系.xmlを処理して取得
        /// 受け取りはしない
        /// </summary>
        void ReadSystemParameterFile(ISystemParameter parameter, string fileData)
        {

            // Parses fileData into the given object only; no station call is made here, and
            // isStatusSkip is left alone.
            FileResultConverter.ReadSystemParameterFile(parameter, fileData, false, _operationLogger, OperationLogSenderCode.PC, true);


        }
        /// <summary>
        /// システムパラメータ系.xmlを処理して取得
        /// </summary>
        string WriteSystemParameterFile(ISystemParameter parameter, string fileData)
        {
            // Raises isStatusSkip while the output string is built and lowers it before returning
            // or rethrowing.
            try
            {
                this.isStatusSkip = true;

                string result = FileResultConverter.WriteSystemParameterFile(parameter, fileData, false);

                this.isStatusSkip = false;

                return result;

            }
            catch (Exception ex)
            {
                this.isStatusSkip = false;

                throw ex;
            }
        }



        /// <summary>
        /// システムパラメータ系.xmlを処理して取得
        /// 保存テストはしない
        /// </summary>
        string WriteSystemParameterSaveFile(ISystemParameter parameter, string fileData)
        {
            try
            {
                // Unlike WriteSystemParameterFile, this leaves isStatusSkip untouched.
                return FileResultConverter.WriteSystemParameterSaveFile(parameter, fileData);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

		#endregion

		#region チャンネルパラメータ

		/// <summary>
		/// チャンネルパラメータ.xmlの更新
		///    ･FXのチャンネルパラメータ を
		///    ･チャンネルパラメータ.xmlに反映させる
		/// </summary>
		void SetChannelParameterFile(OperationLogSenderCode sender, bool isOutputLog)
        {
            // Reads the station's channel parameters into _channelParameter through the adapter,
            // passing the TempUnit currently held in _systemParameter.
            FileResultConverter.FileResultChannelParameterConver(_com, _channelParameter, _systemParameter.TempUnit, _operationLogger, sender, isOutputLog);
        }


        /// <summary>
        /// FX-973に、チャンネルパラメータXMLファイルの情報をputする
        /// </summary>
        /// <param name="parameter"></param>
        void PutChannelParameterFile(IChannelParameter parameter)
        {
            try
            {
                this.isStatusSkip = true;

                // Only channel parameters are re-read after this put, unlike PutChannelSwitch,
                // which also re-reads system parameters.
                FileResultConverter.PutChannelParameterFile(_com, parameter, _operationLogger);


                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {

                this.isStatusSkip = false;
                throw e;
            }
            this.isStatusSkip = false;
        }

        void PutAutoCalibChannelParameterFile(IChannelParameter parameter)
        {
            try
            {
                this.isStatusSkip = true;

                // Auto-calibration variant of the channel put, with the same skip, put and re-read
                // sequence.
                FileResultConverter.PutAutoCalibChannelParameterFile(_com, parameter, _operationLogger);


                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {

                this.isStatusSkip = false;
                throw e;
            }
            this.isStatusSkip = false;
        }



        void PutSettingTemp(IChannelParameter parameter)
        {
            try
            {
                this.isStatusSkip = true;

                // Set-temperature put, followed by a channel-parameter re-read under isStatusSkip.
                FileResultConverter.PutSettingTemp(_com, parameter, _operationLogger);


                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {

                this.isStatusSkip = false;
                throw e;
            }
            this.isStatusSkip = false;
        }

        void PutTempOffset(IChannelParameter parameter)
        {
            try
            {
                this.isStatusSkip = true;

                // Temperature-offset put, followed by a channel-parameter re-read under
                // isStatusSkip.
                FileResultConverter.PutTempOffset(_com, parameter, _operationLogger);


                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {

                this.isStatusSkip = false;
                throw e;
            }
            this.isStatusSkip = false;
        }

        void PutChannelSwitch(IChannelParameter parameter, ChannelStatus channel)
        {
            try
            {
                this.isStatusSkip = true;

                // Switching a channel is followed by re-reading system parameters as well as
                // channel parameters.
                FileResultConverter.PutChannelSwitch(_com, parameter, channel, _operationLogger);


                SetSystemParameterFile(OperationLogSenderCode.PC, false);
                SetChannelParameterFile(OperationLogSenderCode.PC, false);
            }
            catch (Exception e)
            {

                this.isStatusSkip = false;
                throw e;
            }
            this.isStatusSkip = false;
        }

        /// <summary>
        /// チャンネルパラメータ系.xmlを処理して取得
        ///このメソッド内では、FXへのPutはしない
        /// </summary>
        void ReadChannelParameterFile(IChannelParameter parameter, string fileData)
        {

            // Parses fileData into the given object with the current TempUnit; nothing is sent to
            // the station.
            FileResultConverter.ReadChannelParameterFile(parameter, fileData, _systemParameter.TempUnit, _operationLogger, OperationLogSenderCode.PC, true);


        }
        /// <summary>
        /// チャンネルパラメータ系.xmlを処理して取得
        /// </summary>
        string WriteChannelParameterFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                this.isStatusSkip = true;

                // Raises isStatusSkip while the output string is built and lowers it before
                // returning or rethrowing.
                string result = FileResultConverter.WriteChannelParameterFile(parameter, fileData);

                this.isStatusSkip = false;

                return result;

            }
            catch (Exception ex)
            {
                this.isStatusSkip = false;

                throw ex;
            }
        }

        /// <summary>
        /// チャンネルパラメータ系.xmlを処理して取得
        /// </summary>
        string WriteChannelParameterSaveFile(IChannelParameter parameter, string fileData)
        {
            try
            {
                // Like the system save-file writer, this leaves isStatusSkip untouched.
                return FileResultConverter.WriteChannelParameterSaveFile(parameter, fileData);
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }



        #endregion

        /// <summary>
        /// Writes an operation log entry, with Station as sender, only for RUN, SLEEP and OFF;
        /// every other code, error codes included, logs nothing. It runs on every status read, not
        /// only when the status changes, so rereading the same state logs it again.
        /// </summary>
        void OutputChannelOperationStatusLog(ChannelOperationStatusCode operationStatus, ChannelStatus channel)
        {
            //            01：RUN
            //開始ログ出力
            //            02：SLEEP
            //スリープログ出力
            //            05：OFF
            //OFFログ出力

            switch (operationStatus)
            {
                case ChannelOperationStatusCode.RUN:
                    _operationLogger.Log(OperationLogTypeCode.OperationStart, OperationLogSenderCode.Station, channel);
                    break;
                case ChannelOperationStatusCode.SLEEP:
                    _operationLogger.Log(OperationLogTypeCode.OperationSleep, OperationLogSenderCode.Station, channel);
                    break;
                case ChannelOperationStatusCode.OFF:
                    _operationLogger.Log(OperationLogTypeCode.OperationOFF, OperationLogSenderCode.Station, channel);
                    break;
            }
        }

    }
}
