using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// Auto-calibration conditions: the pass window around the setting (MinLim to MaxLim), the
	/// retries, and whether the leak voltage and the tip-to-earth resistance are measured after a
	/// pass.
	/// </summary>
	public class AutoCalibrationSetting : ApplicationSettingModel
	{
		public AutoCalibrationSetting(IApplicationSetting setting)
			: base(setting)
		{
		}

		public int TempCalibrationMaxLim { get => Get(s => s.TempCalibrationMaxLim); set => Set(value); }
		public int TempCalibrationMinLim { get => Get(s => s.TempCalibrationMinLim); set => Set(value); }
		public int RetryTimes { get => Get(s => s.RetryTimes); set => Set(value); }
		public bool IsMeasureLeakVolt { get => Get(s => s.IsMeasureLeakVolt); set => Set(value); }
		public bool IsMeasureTipEarthRes { get => Get(s => s.IsMeasureTipEarthRes); set => Set(value); }

		public AutoCalibrationSetting Clone()
		{
			return new AutoCalibrationSetting(AppSetting) { TempUnit = TempUnit };
		}

		protected override void Save()
		{
			AppSetting.TempCalibrationMaxLim = TempCalibrationMaxLim;
			AppSetting.TempCalibrationMinLim = TempCalibrationMinLim;
			AppSetting.RetryTimes = RetryTimes;
			AppSetting.IsMeasureLeakVolt = IsMeasureLeakVolt;
			AppSetting.IsMeasureTipEarthRes = IsMeasureTipEarthRes;
		}
	}
}
