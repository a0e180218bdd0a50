using System;
using System.Reflection;
using System.Timers;
using FX305_SolderingStationApp.Models;
using Xunit;

namespace FX305_SolderingStationApp.Tests
{
	public class ContinuousClickTests
	{
		/// <summary>
		/// The speed-up timer of a held button can elapse just after the button is released: the fast
		/// timer it would start must not keep stepping.
		/// </summary>
		[Fact]
		public void SpeedUpElapsingAfterReleaseLeavesTheFastTimerStopped()
		{
			var type = typeof(StatusModel).Assembly.GetType("FX305_SolderingStationApp.Dialogs.ContinuousClick");
			var click = Activator.CreateInstance(type, true);
			type.GetMethod("Start_IncrementTimerLowSpeed").Invoke(click, null);
			type.GetMethod("Stop_Increment").Invoke(click, null);
			type.GetMethod("SpeedUpIncrement", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(click, new object[] { null, EventArgs.Empty });
			Assert.False(((Timer)type.GetField("UpHighSpeedTimer").GetValue(click)).Enabled);
		}
	}
}
