using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FX305_DeviceCommunication;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Dialogs;
using FX305_SolderingStationApp.Interface;
using FX305_SolderingStationApp.Models;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// DataContext of the main window and the dialogs: creates the models and the LogicModel that
	/// drives them, hands LogicModel's actions to the menu models, and runs the start steps.
	/// </summary>
	public class ViewModel
	{
		private readonly IDeviceCommunicationLogger _logger;
		private readonly LogicModel _logicModel;
		private bool _isLinkUp;
		private bool _isLinkLost;
		private DelegateCommand _selectRunModeCommand;
		private DelegateCommand _startAutoCalibrationCommand;

		/// <summary>
		/// getConnectDevice tells whether a station has answered; null gives the default, a status
		/// with a station id and no port error.
		/// </summary>
		public ViewModel(IDeviceCommunicationLogger logger, IApplicationSetting setting, Func<bool> getConnectDevice)
		{
			_logger = logger;
			StatusModel = new StatusModel();
			SystemParameterModel = new SystemParameterModel { TempUnit = setting.TempUnit };
			ChannelParameterModel = new ChannelParameterModel { TempUnit = setting.TempUnit };
			GraphModel = new GraphModel(setting);
			AutoCalibrationModel = new AutoCalibrationModel(setting);
			PasswordControl = new PasswordControl();
			ModelMenuManagement = new ModelMenuManagement(setting);
			ModelMenuHelp = new ModelMenuHelp();

			_logicModel = new LogicModel(setting, StatusModel, ChannelParameterModel, GraphModel, SystemParameterModel,
				AutoCalibrationModel, PasswordControl, SelectRunMode,
				getConnectDevice ?? (() => !string.IsNullOrEmpty(StatusModel.Id) && StatusModel.LastErrorStatus != ErrorStatus.PortError));
			_logicModel.CloseMainWindow = CloseMainWindow;
			_logicModel.CloseTempChangeDialog = () => { };
			_logicModel.CloseOffsetChangeDialog = () => { };
			_logicModel.CloseParameterSettingDialog = () => { };

			ModelMenuSetting = new ModelMenuSetting(setting, _logicModel.ChangeTempModeAction, _logicModel.SelectAppAction);
			_logicModel.SetEvent(ModelMenuSetting, ModelMenuManagement, ModelMenuHelp);
			StatusModel.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == nameof(StatusModel.LastErrorStatus))
					SearchAgainWhenLinkLost();
			};
		}

		public StatusModel StatusModel { get; }
		public SystemParameterModel SystemParameterModel { get; }
		public ChannelParameterModel ChannelParameterModel { get; }
		public GraphModel GraphModel { get; }
		public AutoCalibrationModel AutoCalibrationModel { get; }
		public PasswordControl PasswordControl { get; }
		public ModelMenuSetting ModelMenuSetting { get; }
		public ModelMenuManagement ModelMenuManagement { get; }
		public ModelMenuHelp ModelMenuHelp { get; }

		/// <summary>
		/// The settings of the connected station (LogicModel moves them to the station's file).
		/// </summary>
		public IApplicationSetting ApplicationSetting => ModelMenuManagement.AppSetting;

		public Action CloseOffsetChangeDialog { set => _logicModel.CloseOffsetChangeDialog = value; }
		public Action CloseParameterSettingDialog { set => _logicModel.CloseParameterSettingDialog = value; }

		/// <summary>File menu: search the ports for the station again.</summary>
		public ICommand PortSearchCommand => new DelegateCommand { ExecuteHandler = _ => RunWhenSelectPort() };

		/// <summary>File menu: choose the port in the port selector.</summary>
		public ICommand PortSelectCommand => new DelegateCommand { ExecuteHandler = _ => _logicModel.SelectPortAction() };

		/// <summary>Choose between password (normal) mode and monitor mode again.</summary>
		public ICommand SelectRunModeCommand => _selectRunModeCommand ?? (_selectRunModeCommand = new DelegateCommand { ExecuteHandler = _ => SelectRunMode() });

		/// <summary>Start button of the auto-calibration dialog.</summary>
		public ICommand StartAutoCalibrationCommand => _startAutoCalibrationCommand ?? (_startAutoCalibrationCommand = new DelegateCommand
		{
			ExecuteHandler = _ => AutoCalibrationModel.Start(ChannelParameterModel.TempOffset)
		});

		/// <summary>Searches for the station in the background, the saved port first.</summary>
		public void RunWhenSelectPort()
		{
			_logicModel.RunWhenSelectPortAction();
		}

		/// <summary>
		/// A link that was up and is lost (MainProc reports PortError and its polling ends) starts
		/// the search of the start again; LogicModel's first normal status after it rebinds the port
		/// and closes the not-connected dialog. The search keeps trying while there are ports; with
		/// none at all it reports PortError and ends, so it is started again a second later.
		/// </summary>
		private void SearchAgainWhenLinkLost()
		{
			if (StatusModel.LastErrorStatus != ErrorStatus.PortError)
			{
				_isLinkUp = true;
				_isLinkLost = false;
			}
			else if (_isLinkUp)
			{
				_isLinkUp = false;
				_isLinkLost = true;
				RunWhenSelectPort();
			}
			else if (_isLinkLost && !SerialPort.GetPortNames().Any())
			{
				Task.Delay(1000).ContinueWith(_ => RunWhenSelectPort());
			}
		}

		/// <summary>
		/// Asks for password mode or monitor mode once a station has answered (until then LogicModel
		/// asks on connection). Password mode needs the station's password, unless it has none;
		/// only then are the setting functions enabled.
		/// </summary>
		public void SelectRunMode()
		{
			if (!_logicModel.GetConnectDevice())
				return;
			_logicModel.IsCheckPassword = false;
			var owner = Application.Current?.MainWindow?.IsVisible == true ? Application.Current.MainWindow : null;
			PasswordControl.Reset();
			if (new ModeSelectionDialog { Owner = owner, DataContext = this }.ShowDialog() == true)
			{
				if (!SystemParameterModel.IsPasswordSet)
				{
					PasswordControl.Confirm(SystemParameterModel, null);
				}
				else
				{
					var passwordDialog = new ChangePasswordDialog(Properties.Resources.Dialog_InputPassword) { Owner = owner };
					if (passwordDialog.ShowDialog() == true && !PasswordControl.Confirm(SystemParameterModel, passwordDialog.Password))
						MessageBox.Show(Properties.Resources.PasswordError_Message, Properties.Resources.PasswordError_Tittle);
				}
			}
			StatusModel.IsNormalMode = PasswordControl.Confirmed;
			_logger.Info("Run mode: " + (PasswordControl.Confirmed ? "normal" : "monitor"));
		}

		/// <summary>
		/// Makes sure the temperature files have a folder: the default one is created, a chosen one
		/// that no longer exists is asked for again.
		/// </summary>
		public void CheckFileSaveFolder()
		{
			var folder = ApplicationSetting.SensorTemperatureFileLocation;
			if (folder == DefaultPaths.DefaultSensorTemperatureFileLocation)
			{
				Directory.CreateDirectory(folder);
				return;
			}
			if (Directory.Exists(folder))
				return;

			new NoSaveDialog().ShowDialog();
			var selector = new FileLocationSelector(Properties.Resources.Menu_Management_FileStorageLocation_TipTemperatureMonitorFile, folder);
			if (selector.ShowDialog() == true)
				ModelMenuManagement.SensorTemperatureFile = selector.Path;
		}

		/// <summary>
		/// Choosing another station's application records it as the function window to open next
		/// and closes the main window; closing the main window stops the station polling.
		/// </summary>
		public void CloseMainWindow(bool isSelectApp, SolderingStationApp app)
		{
			if (isSelectApp)
			{
				ApplicationSetting.FunctionWindow = app.ToString();
				Application.Current.MainWindow.Close();
				return;
			}
			_logger.Info("Close main window");
			_logicModel.Dispose();
		}
	}
}
