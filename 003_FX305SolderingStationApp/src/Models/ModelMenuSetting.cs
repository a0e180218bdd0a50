using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// The Setting menu: display language, temperature unit, and the choice of another station's
	/// application.
	/// </summary>
	public class ModelMenuSetting
	{
		public ModelMenuSetting(IApplicationSetting setting, Action<TempUnit> changeTempMode, Action<SolderingStationApp> selectApp)
		{
			Language = new ModelMenuSettingLanguage(setting);
			Tempmode = new ModelMenuSettingTempmode(setting) { ChangeTempModeAction = changeTempMode };
			SelectAppCommand = new DelegateCommand { ExecuteHandler = app => selectApp((SolderingStationApp)Enum.Parse(typeof(SolderingStationApp), Convert.ToString(app))) };
		}

		public ModelMenuSettingLanguage Language { get; }
		public ModelMenuSettingTempmode Tempmode { get; }

		/// <summary>The command parameter names the SolderingStationApp to change to.</summary>
		public DelegateCommand SelectAppCommand { get; }
	}

	/// <summary>
	/// The display language: setting it stores the locale and switches the culture the resources
	/// are read in; it raises "Language".
	/// </summary>
	public class ModelMenuSettingLanguage : INotifyPropertyChanged
	{
		private readonly IApplicationSetting _setting;

		public ModelMenuSettingLanguage(IApplicationSetting setting)
		{
			_setting = setting;
			ApplyCulture(setting.Locale);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public ApplicationLocale Language
		{
			get { return _setting.Locale; }
			set
			{
				_setting.Locale = value;
				ApplyCulture(value);
				OnPropertyChanged();
			}
		}

		/// <summary>The command parameter names the ApplicationLocale.</summary>
		public DelegateCommand ChangeLanguageCommand => new DelegateCommand { ExecuteHandler = locale => Language = (ApplicationLocale)Enum.Parse(typeof(ApplicationLocale), Convert.ToString(locale)) };

		private static void ApplyCulture(ApplicationLocale locale)
		{
			var culture = new CultureInfo(locale.ToString());
			Properties.Resources.Culture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;
		}

		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
