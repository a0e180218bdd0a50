using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Models;
using Xunit;

namespace FX305_SolderingStationApp.Tests
{
	public class SettingGateTests
	{
		/// <summary>
		/// Auto calibration sends an offset like the other setting functions, so its button is
		/// enabled in the same states: normal mode, no setting function running, no error, no shut-off.
		/// </summary>
		[Fact]
		public void AutoCalibrationIsEnabledLikeTheOtherSettingFunctions()
		{
			var status = new StatusModel { IsNormalMode = true, OperationStatus = OperationStatusCode.Normal, LastErrorStatus = ErrorStatus.NoError };
			Assert.True(status.IsAutoCalEnabled);
			status.IsRunningChangeOffSet = true;
			Assert.False(status.IsAutoCalEnabled);
			status.IsRunningChangeOffSet = false;
			status.OperationStatus = OperationStatusCode.ShutOff;
			Assert.False(status.IsAutoCalEnabled);
			status.OperationStatus = OperationStatusCode.Normal;
			status.LastErrorStatus = ErrorStatus.SensorError;
			Assert.False(status.IsAutoCalEnabled);
			status.LastErrorStatus = ErrorStatus.NoError;
			status.IsNormalMode = false;
			Assert.False(status.IsAutoCalEnabled);
		}
	}
}
