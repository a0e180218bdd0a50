/*
 * Temperature-axis settings of the live graph: values are read through the inherited Get and Set
 * helpers, and Save writes them back onto the shared application setting.
 */
using FX305_SolderingStationApp.Interface;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// Temperature axis of the live graph: the range shown and the scale interval.
	/// </summary>
	public class TempGraphTempSetting : ApplicationSettingModel
	{
		public TempGraphTempSetting(IApplicationSetting setting)
			: base(setting)
		{
		}

		public int MaxDisplayTemperature { get => Get(s => s.MaxDisplayTemperature); set => Set(value); }
		public int MinDisplayTemperature { get => Get(s => s.MinDisplayTemperature); set => Set(value); }
		public int TempScaleInterval { get => Get(s => s.TempScaleInterval); set => Set(value); }

		public TempGraphTempSetting Clone()
		{
			// The clone is built on the same AppSetting object, and only TempUnit is copied
			// explicitly.
			return new TempGraphTempSetting(AppSetting) { TempUnit = TempUnit };
		}

		/// <summary>
		/// Save writes all three axis values onto AppSetting under the same names.
		/// </summary>
		protected override void Save()
		{
			AppSetting.MaxDisplayTemperature = MaxDisplayTemperature;
			AppSetting.MinDisplayTemperature = MinDisplayTemperature;
			AppSetting.TempScaleInterval = TempScaleInterval;
		}
	}
}
