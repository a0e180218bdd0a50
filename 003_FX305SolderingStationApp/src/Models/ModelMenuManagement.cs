using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// The Management menu: where the parameter, calibration result and temperature files go, and
	/// the temperature auto-save with its file division interval, all kept in the application
	/// settings of the connected station.
	/// </summary>
	public class ModelMenuManagement : INotifyPropertyChanged
	{
		private IApplicationSetting _appSetting;

		public ModelMenuManagement(IApplicationSetting setting)
		{
			_appSetting = setting;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IApplicationSetting AppSetting
		{
			get { return _appSetting; }
			set { _appSetting = value; OnPropertyChanged(null); }
		}

		public string ParameterFile
		{
			get { return _appSetting.ParameterFileLocation; }
			set { _appSetting.ParameterFileLocation = value; OnPropertyChanged(); }
		}

		public string AutoCalResultFile
		{
			get { return _appSetting.AutoCalResultFileLocation; }
			set { _appSetting.AutoCalResultFileLocation = value; OnPropertyChanged(); }
		}

		public string SensorTemperatureFile
		{
			get { return _appSetting.SensorTemperatureFileLocation; }
			set { _appSetting.SensorTemperatureFileLocation = value; OnPropertyChanged(); }
		}

		public bool IsSensorTempAutoSave
		{
			get { return _appSetting.SensorTempSaveMethod == SensorTempSaveMethod.Auto; }
			set
			{
				_appSetting.SensorTempSaveMethod = value ? SensorTempSaveMethod.Auto : SensorTempSaveMethod.Manual;
				OnPropertyChanged();
			}
		}

		/// <summary>Minutes per temperature file, 1 to 120.</summary>
		public int SensorTempFileDivisionInterval
		{
			get { return _appSetting.SensorTempFileDivisionInterval; }
			set { _appSetting.SensorTempFileDivisionInterval = value; OnPropertyChanged(); }
		}

		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
