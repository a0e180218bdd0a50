using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// Time axis of the live graph: the seconds shown and the scale interval.
	/// </summary>
	public class TempGraphTimeSetting : ApplicationSettingModel
	{
		public TempGraphTimeSetting(IApplicationSetting setting)
			: base(setting)
		{
		}

		public int DisplayTime { get => Get(s => s.DisplayTime); set => Set(value); }
		public int TimeScaleInterval { get => Get(s => s.TimeScaleInterval); set => Set(value); }

		public TempGraphTimeSetting Clone()
		{
			return new TempGraphTimeSetting(AppSetting) { TempUnit = TempUnit };
		}

		protected override void Save()
		{
			AppSetting.DisplayTime = DisplayTime;
			AppSetting.TimeScaleInterval = TimeScaleInterval;
		}
	}
}
