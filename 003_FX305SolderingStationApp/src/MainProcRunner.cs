using System;
using System.Threading;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.Interface;
using FX305_DeviceCommunication.NotifyPropertyChanged;
using FX305_SolderingStationApp.Interface;
using FX305_SolderingStationApp.Models;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// Connects the library's MainProc to the models: Run opens the port, lets MainProc connect
	/// to the station and read its settings, then leaves it polling on a worker thread until the
	/// next Run, Dispose or a lost connection.
	/// </summary>
	public sealed class MainProcRunner : IDisposable
	{
		private readonly IDeviceCommunicationLogger _logger;
		private readonly IApplicationSetting _setting;
		private readonly ISensorTemperature _sensorTemperature;
		private readonly IOperationStatusResult _status;
		private readonly IChannelParameter _channelParameter;
		private readonly ISystemParameter _systemParameter;
		private readonly IAutoCalibration _autoCalibration;
		private readonly IModifyResult _modifyResult;
		private readonly object _runLock = new object();
		private DeviceCommunicator _communicator;
		private CancellationTokenSource _tokenSource;
		private Thread _worker;
		private bool _isPortSearch;

		private MainProcRunner(IDeviceCommunicationLogger logger, IApplicationSetting setting, ISensorTemperature sensorTemperature,
			IOperationStatusResult status, IChannelParameter channelParameter, ISystemParameter systemParameter,
			IAutoCalibration autoCalibration, IModifyResult modifyResult)
		{
			_logger = logger;
			_setting = setting;
			_sensorTemperature = sensorTemperature;
			_status = status;
			_channelParameter = channelParameter;
			_systemParameter = systemParameter;
			_autoCalibration = autoCalibration;
			_modifyResult = modifyResult;
		}

		public static MainProcRunner Create(IDeviceCommunicationLogger logger, IApplicationSetting setting,
			SensorTemperatureNotifyPropertyChanged sensorTemperature, StatusModel statusModel,
			ChannelParameterModel channelParameterModel, SystemParameterModel systemParameterModel,
			AutoCalibrationModel autoCalibrationModel, ModifyResultNotifyPropertyChanged modifyResult)
		{
			return new MainProcRunner(logger, setting, sensorTemperature, statusModel, channelParameterModel,
				systemParameterModel, autoCalibrationModel, modifyResult);
		}

		/// <summary>The port of the station that answered last; empty until one has.</summary>
		public string ConnectedPortName { get; private set; } = string.Empty;

		/// <summary>
		/// Stops any polling, then tries the station on the port. True when it answered (its
		/// settings are read and polling goes on in the background); false when the port could not
		/// be opened or nothing answered.
		/// </summary>
		public bool Run(string portName)
		{
			lock (_runLock)
			{
				Stop();
				try
				{
					_communicator = DeviceCommunicator.Create(_logger, portName, _setting.ConnectionTimeout);
				}
				catch (Exception e)
				{
					_logger.Error(e);
					return false;
				}

				var mainProc = MainProc.Create(new FxCommunicator(_communicator), _logger, _sensorTemperature, _status,
					_channelParameter, _systemParameter, _autoCalibration, _modifyResult);
				var tokenSource = new CancellationTokenSource();
				_tokenSource = tokenSource;
				_isPortSearch = true;
				_worker = new Thread(() =>
				{
					try
					{
						mainProc.Run(tokenSource, tokenSource.Token, ref _isPortSearch);
					}
					catch (Exception e)
					{
						_logger.Error(e);
					}
					finally
					{
						tokenSource.Cancel();
					}
				}) { IsBackground = true, Name = "MainProc " + portName };
				_worker.Start();

				// MainProc clears the flag once the station has answered and its settings are read;
				// a port search that fails cancels the token.
				while (Volatile.Read(ref _isPortSearch) && !tokenSource.IsCancellationRequested)
					Thread.Sleep(50);
				if (tokenSource.IsCancellationRequested)
				{
					Stop();
					return false;
				}
				ConnectedPortName = mainProc.ConnectedPortName;
				return true;
			}
		}

		public void Dispose()
		{
			lock (_runLock)
			{
				Stop();
			}
		}

		private void Stop()
		{
			_tokenSource?.Cancel();
			_worker?.Join();
			_worker = null;
			_communicator?.Dispose();
			_communicator = null;
		}
	}
}
