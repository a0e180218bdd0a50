using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Helper;
using FX305_DeviceCommunication.Interface;
using FX305_SolderingStationApp.Dialogs;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// The channel settings (setting temperature, offset, five presets) as the station holds them;
	/// MainProc fills it and assigns the delegates that send and convert it. Each setter of a
	/// bounded value recomputes its error flag against the range of the present unit.
	/// </summary>
	public class ChannelParameterModel : INotifyPropertyChanged, IChannelParameter
	{
		private int _settingTemp;
		private int _tempOffset;
		private readonly int[] _presets = new int[5];
		private readonly bool[] _isPresetEnabled = new bool[5];
		private int _operatePreset;
		private TempUnit _tempUnit;
		private int? _settingTempMax;
		private string _settingTempOffset;
		private bool _isOffsetDialogEnabled;
		private bool _canSelectPresetButton;
		private object _offsetDialog;
		private DelegateCommand _setTempOffsetCommand;
		private DelegateCommand _selectPresetCommand;

		public event PropertyChangedEventHandler PropertyChanged;

		public int SettingTemp
		{
			get { return _settingTemp; }
			set
			{
				_settingTemp = value;
				HasSettingTempError = value < SettingTempMin || value > SettingTempMax;
				OnPropertyChanged();
			}
		}

		public int TempOffset
		{
			get { return _tempOffset; }
			set
			{
				_tempOffset = value;
				HasSettingTempOffsetError = value < TempOffsetMin || value > TempOffsetMax;
				OnPropertyChanged();
			}
		}

		public int Preset1 { get => _presets[0]; set => SetPreset(0, value); }
		public int Preset2 { get => _presets[1]; set => SetPreset(1, value); }
		public int Preset3 { get => _presets[2]; set => SetPreset(2, value); }
		public int Preset4 { get => _presets[3]; set => SetPreset(3, value); }
		public int Preset5 { get => _presets[4]; set => SetPreset(4, value); }

		public bool IsPreset1Enabled { get => _isPresetEnabled[0]; set => SetPresetEnabled(0, value); }
		public bool IsPreset2Enabled { get => _isPresetEnabled[1]; set => SetPresetEnabled(1, value); }
		public bool IsPreset3Enabled { get => _isPresetEnabled[2]; set => SetPresetEnabled(2, value); }
		public bool IsPreset4Enabled { get => _isPresetEnabled[3]; set => SetPresetEnabled(3, value); }
		public bool IsPreset5Enabled { get => _isPresetEnabled[4]; set => SetPresetEnabled(4, value); }

		public bool HasSettingTempError { get; private set; }
		public bool HasSettingTempOffsetError { get; private set; }
		public bool HasPreset1Error { get; private set; }
		public bool HasPreset2Error { get; private set; }
		public bool HasPreset3Error { get; private set; }
		public bool HasPreset4Error { get; private set; }
		public bool HasPreset5Error { get; private set; }

		/// <summary>The preset the station runs, 1 to 5; 0 for none.</summary>
		public int OperatePreset
		{
			get { return _operatePreset; }
			set { _operatePreset = value; OnPropertyChanged(); }
		}

		public TempUnit TempUnit
		{
			get { return _tempUnit; }
			set
			{
				_tempUnit = value;
				OnPropertyChanged(null);
			}
		}

		public int SettingTempMin => TempUnit == TempUnit.Fahrenheit ? 400 : 200;

		/// <summary>
		/// The highest setting of the unit until the solder pot size sets a lower one.
		/// </summary>
		public int SettingTempMax
		{
			get { return _settingTempMax ?? (TempUnit == TempUnit.Fahrenheit ? 990 : 530); }
			set { _settingTempMax = value; OnPropertyChanged(); }
		}

		public int TempOffsetMin => TempUnit == TempUnit.Fahrenheit ? -90 : -50;
		public int TempOffsetMax => TempUnit == TempUnit.Fahrenheit ? 90 : 50;
		public int PresetTempMin => SettingTempMin;
		public int PresetTempMax => TempUnit == TempUnit.Fahrenheit ? 990 : 530;

		public Dictionary<string, string> OutPutParameter => OutPutParameterGetter.ChannelParameter;

		public Action<IChannelParameter> SetChannelParameter { get; set; }
		public Action<IChannelParameter, string> ReadParameterFile { get; set; }
		public Func<IChannelParameter, string, string> WriteParameterFile { get; set; }
		public Func<IChannelParameter, string, string> WriteParameterSaveFile { get; set; }

		/// <summary>The offset typed in the offset change dialog.</summary>
		public string SettingTempOffset
		{
			get { return _settingTempOffset; }
			set { _settingTempOffset = value; OnPropertyChanged(); }
		}

		/// <summary>The offset when the offset change dialog opened.</summary>
		public int BeforeTempOffset { get; set; }

		public bool IsOffsetDialogEnabled
		{
			get { return _isOffsetDialogEnabled; }
			set { _isOffsetDialogEnabled = value; OnPropertyChanged(); }
		}

		/// <summary>
		/// The open offset change dialog, owner of the notices SetTempOffsetCommand shows (kept in an
		/// object field, so the model also loads where WPF cannot, as under Mono).
		/// </summary>
		public Window OffsetDialog { get => (Window)_offsetDialog; set => _offsetDialog = value; }

		public bool CanSelectPresetButton
		{
			get { return _canSelectPresetButton; }
			set { _canSelectPresetButton = value; OnPropertyChanged(); }
		}

		/// <summary>
		/// OK of the offset change dialog: sends SettingTempOffset as the new offset when it lies in
		/// the range, tells the operator and closes the dialog; otherwise shows the parameter error.
		/// </summary>
		public ICommand SetTempOffsetCommand => _setTempOffsetCommand ?? (_setTempOffsetCommand = new DelegateCommand { ExecuteHandler = _ => SendTempOffset() });

		/// <summary>
		/// Runs the preset whose number (1 to 5) is the command parameter, at its temperature.
		/// </summary>
		public ICommand SelectPresetCommand => _selectPresetCommand ?? (_selectPresetCommand = new DelegateCommand { ExecuteHandler = SelectPreset });

		public ChannelParameterModel Clone()
		{
			var clone = new ChannelParameterModel
			{
				TempUnit = TempUnit,
				_settingTempMax = _settingTempMax,
				OperatePreset = OperatePreset,
				SettingTemp = SettingTemp,
				TempOffset = TempOffset,
			};
			for (var i = 0; i < _presets.Length; i++)
			{
				clone.SetPreset(i, _presets[i]);
				clone._isPresetEnabled[i] = _isPresetEnabled[i];
			}
			return clone;
		}

		public void ShowParameterErrorDialog(Window owner)
		{
			new ParameterErrorDialog { Owner = owner }.ShowDialog();
		}

		public void ShowUpdateErrorDialog(Window owner)
		{
			MessageBox.Show(owner, Properties.Resources.UpdateError_Message, Properties.Resources.UpdateError_Tittle);
		}

		public void ShowOverwriteErrorDialog(Window owner)
		{
			new OverwriteErrorDialog { Owner = owner }.ShowDialog();
		}

		private void SendTempOffset()
		{
			if (!int.TryParse(SettingTempOffset, out var offset) || offset < TempOffsetMin || offset > TempOffsetMax)
			{
				ShowParameterErrorDialog(OffsetDialog);
				return;
			}
			var sendModel = Clone();
			sendModel.TempOffset = offset;
			try
			{
				SetChannelParameter(sendModel);
			}
			catch (Exception)
			{
				ShowUpdateErrorDialog(OffsetDialog);
				return;
			}
			new OffsetChangeNoticeDialog { Owner = OffsetDialog }.ShowDialog();
			OffsetDialog?.Close();
		}

		private void SelectPreset(object parameter)
		{
			if (!CanSelectPresetButton || !int.TryParse(Convert.ToString(parameter), out var number) || number < 1 || number > 5)
				return;
			var sendModel = Clone();
			sendModel.OperatePreset = number;
			sendModel.SettingTemp = _presets[number - 1];
			try
			{
				SetChannelParameter(sendModel);
			}
			catch (Exception)
			{
				ShowUpdateErrorDialogOnMainWindow();
			}
		}

		/// <summary>
		/// Apart from SelectPreset, so that a preset is sent where no WPF can be loaded (tests under
		/// Mono).
		/// </summary>
		private void ShowUpdateErrorDialogOnMainWindow()
		{
			ShowUpdateErrorDialog(Application.Current?.MainWindow);
		}

		private void SetPreset(int index, int value)
		{
			_presets[index] = value;
			var hasError = value < PresetTempMin || value > PresetTempMax;
			switch (index)
			{
				case 0: HasPreset1Error = hasError; break;
				case 1: HasPreset2Error = hasError; break;
				case 2: HasPreset3Error = hasError; break;
				case 3: HasPreset4Error = hasError; break;
				default: HasPreset5Error = hasError; break;
			}
			OnPropertyChanged("Preset" + (index + 1));
		}

		private void SetPresetEnabled(int index, bool value)
		{
			_isPresetEnabled[index] = value;
			OnPropertyChanged("IsPreset" + (index + 1) + "Enabled");
		}

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
