using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// Base of the setting models a dialog edits: values read through to the application settings
	/// until edited, edits stay on this object until SaveCommand writes them back, and
	/// InitializeSetting drops them. Dialogs edit a Clone, so the live object keeps the saved values.
	/// </summary>
	public abstract class ApplicationSettingModel : INotifyPropertyChanged
	{
		private readonly Dictionary<string, object> _edits = new Dictionary<string, object>();
		private IApplicationSetting _appSetting;
		private TempUnit _tempUnit;
		private DelegateCommand _saveCommand;

		protected ApplicationSettingModel(IApplicationSetting setting)
		{
			_appSetting = setting;
			_tempUnit = setting.TempUnit;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IApplicationSetting AppSetting
		{
			get { return _appSetting; }
			set
			{
				_appSetting = value;
				InitializeSetting();
			}
		}

		public TempUnit TempUnit
		{
			get { return _tempUnit; }
			set
			{
				_tempUnit = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// OK of the setting dialogs: writes the values back and closes the dialog given as the
		/// command parameter.
		/// </summary>
		public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new DelegateCommand
		{
			ExecuteHandler = dialog =>
			{
				Save();
				if (dialog != null)
					CloseDialog(dialog);
			}
		});

		/// <summary>
		/// Apart from SaveCommand, so that saving runs where no WPF can be loaded (tests under Mono).
		/// </summary>
		private static void CloseDialog(object dialog)
		{
			(dialog as System.Windows.Window)?.Close();
		}

		/// <summary>
		/// Drops the edits, so every value shows the saved setting again.
		/// </summary>
		public void InitializeSetting()
		{
			_edits.Clear();
			OnPropertyChanged(null);
		}

		/// <summary>
		/// Writes the values shown (edited or saved) to the application settings.
		/// </summary>
		protected abstract void Save();

		protected T Get<T>(Func<IApplicationSetting, T> saved, [CallerMemberName] string name = null)
		{
			return _edits.TryGetValue(name, out var value) ? (T)value : saved(_appSetting);
		}

		protected void Set(object value, [CallerMemberName] string name = null)
		{
			_edits[name] = value;
			OnPropertyChanged(name);
		}

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
