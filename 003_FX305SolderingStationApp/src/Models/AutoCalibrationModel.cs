using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;
using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// One auto-calibration run: Start arms it, LogicModel moves DisplayState on as the station's
	/// readings arrive, and the SetResult methods end it with "PASS" or "FAIL"; the values kept here
	/// are what AutoCalResultFileWriter records.
	/// </summary>
	public class AutoCalibrationModel : INotifyPropertyChanged, IAutoCalibration
	{
		/// <summary>
		/// Readings in a row that must lie within the stable band before the result is awaited.
		/// </summary>
		private const int StableCount = 3;

		private AutoCalibrationProgressState _displayState;
		private string _displayTime;
		private string _result;
		private int? _measurementTemp;
		private int? _offset;
		private string _leakVolt;
		private string _tipEarthRes;
		private int _stableReadings;
		private TempUnit _tempUnit;

		public AutoCalibrationModel(IApplicationSetting setting)
		{
			AutoCalibrationSetting = new AutoCalibrationSetting(setting);
			_tempUnit = setting.TempUnit;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public AutoCalibrationSetting AutoCalibrationSetting { get; }

		/// <summary>
		/// Raised on every assignment, also of the same state: LogicModel arms a new cancellation
		/// source each time None is set. Started (also a retry's) counts the stable readings anew.
		/// </summary>
		public AutoCalibrationProgressState DisplayState
		{
			get { return _displayState; }
			set
			{
				if (value == AutoCalibrationProgressState.AutoCalibrationStarted)
					_stableReadings = 0;
				_displayState = value;
				OnPropertyChanged();
			}
		}

		public string DisplayTime { get => _displayTime; set { _displayTime = value; OnPropertyChanged(); } }
		public string Result { get => _result; set { _result = value; OnPropertyChanged(); } }

		/// <summary>
		/// The latest reading of the station's measurement; the first of a run is kept as
		/// BeforeMeasurementTemp.
		/// </summary>
		public int? MeasurementTemp
		{
			get { return _measurementTemp; }
			set
			{
				if (BeforeMeasurementTemp == null)
					BeforeMeasurementTemp = value;
				_measurementTemp = value;
				OnPropertyChanged();
			}
		}

		public int? Offset { get => _offset; set { _offset = value; OnPropertyChanged(); } }
		public int? BeforeMeasurementTemp { get; private set; }
		public int? BeforeOffset { get; set; }
		public int AutoCalCount { get; set; }
		public string LeakVolt { get => _leakVolt; set { _leakVolt = value; OnPropertyChanged(); } }
		public string TipEarthRes { get => _tipEarthRes; set { _tipEarthRes = value; OnPropertyChanged(); } }
		/// <summary>Set by the operator when the tip was replaced before this run.</summary>
		public bool IsTipChanged { get; set; }

		public TempUnit TempUnit
		{
			get { return _tempUnit; }
			set
			{
				_tempUnit = value;
				AutoCalibrationSetting.TempUnit = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Starts a run from the channel's present offset, which a failed run restores.
		/// </summary>
		public void Start(int tempOffset)
		{
			Clear();
			BeforeOffset = tempOffset;
			AutoCalCount = 1;
			DisplayState = AutoCalibrationProgressState.AutoCalibrationStarted;
		}

		/// <summary>
		/// Forgets the run and goes back to None.
		/// </summary>
		public void Clear()
		{
			Result = null;
			DisplayTime = null;
			MeasurementTemp = null;
			BeforeMeasurementTemp = null;
			Offset = null;
			BeforeOffset = null;
			LeakVolt = null;
			TipEarthRes = null;
			AutoCalCount = 0;
			_stableReadings = 0;
			DisplayState = AutoCalibrationProgressState.None;
		}

		/// <summary>
		/// A run still in progress when the station reports an error or a change of its own ends
		/// as failed.
		/// </summary>
		public void CheckAutoCalState()
		{
			switch (DisplayState)
			{
				case AutoCalibrationProgressState.AutoCalibrationStarted:
				case AutoCalibrationProgressState.AutoCalibrationResultWaiting:
				case AutoCalibrationProgressState.LeakVoltMeasurementStarted:
				case AutoCalibrationProgressState.TipEarthResMeasurementStarted:
					SetResultFail();
					break;
			}
		}

		/// <summary>
		/// Takes the distance of the newest reading from the setting; true once StableCount
		/// readings in a row lay within 5 °C (9 °F).
		/// </summary>
		public bool CheckTemperatureStable(int measureTemp, TempUnit unit)
		{
			var band = unit == TempUnit.Fahrenheit ? 9 : 5;
			_stableReadings = measureTemp <= band ? _stableReadings + 1 : 0;
			return _stableReadings >= StableCount;
		}

		/// <summary>
		/// The temperature passed; the measurements that follow decide the end result.
		/// </summary>
		public void SetFirstResultPass()
		{
			Result = "PASS";
		}

		public void SetResultPass()
		{
			EndRun("PASS");
		}

		public void SetResultFail()
		{
			EndRun("FAIL");
		}

		private void EndRun(string result)
		{
			Result = result;
			DisplayTime = DateTime.Now.ToString(AutoCalResultFileWriter.DateFormat, System.Globalization.CultureInfo.InvariantCulture);
			_stableReadings = 0;
			DisplayState = AutoCalibrationProgressState.CalibrationResultDisplayed;
		}

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
