using System;
using System.Diagnostics.CodeAnalysis;
using System.Timers;

namespace FX305_SolderingStationApp.Dialogs {
  /// <summary>
  /// Repeats a step while a button is held. It fires every 200 ms at first. After 1500 ms a 30 ms
  /// timer starts as well, and the slow timer keeps firing alongside it. Elapsed runs on a
  /// thread-pool thread, so subscribers must marshal to the UI themselves. Subscribe to
  /// Value_Increment and Value_Decrement before starting: they are raised without a null check.
  /// </summary>
  [SuppressMessage("ReSharper", "Reliability.EventHandlerLeak.DotNet")]
  class ContinuousClick {
    public Timer UpContinuousTimer1;
    public Timer UpContinuousTimer2;
    public Timer IncrementSpeedUpTimer;
    public Timer DownContinuousTimer1;
    public Timer DownContinuousTimer2;
    public Timer DecrementSpeedUpTimer;

    public event EventHandler Value_Increment;
    public event EventHandler Value_Decrement;

    private readonly int speedup_det_time = 1500;
    private readonly int speed_low = 200;
    private readonly int speed_high = 30;

    /// <summary>
    /// Timers are created once and handlers attached once, so repeated start and stop calls never
    /// stack extra handlers.
    /// </summary>
    public void Start_IncrementTimerLowSpeed() {
      if (UpContinuousTimer1 == null) {
        UpContinuousTimer1 = new Timer() {
          AutoReset = true,
          Interval = speed_low
        };
        UpContinuousTimer1.Elapsed += IncrementLowSpeed;
      }
      // AutoReset is true, so SpeedUpIncrement fires again every 1500 ms. Calling Start on a timer
      // that is already running has no further effect.
      if(IncrementSpeedUpTimer == null) {
        IncrementSpeedUpTimer = new Timer() {
          AutoReset = true,
          Interval = speedup_det_time
        };
        IncrementSpeedUpTimer.Elapsed += SpeedUpIncrement;
      }
      UpContinuousTimer1.Start();
      IncrementSpeedUpTimer.Start();
    }

    /// <summary>
    /// All three timers must stop, or the fast or speed-up timer would keep stepping after release.
    /// The speed-up timer stops first: SpeedUpIncrement, running late, sees it stopped.
    /// </summary>
    public void Stop_Increment() {
      if (IncrementSpeedUpTimer != null) {
        IncrementSpeedUpTimer.Stop();
      }
      if (UpContinuousTimer1 != null) {
        UpContinuousTimer1.Stop();
      }
      if (UpContinuousTimer2 != null) {
        UpContinuousTimer2.Stop();
      }
    }

    void IncrementLowSpeed(object sender, EventArgs e) {
      Value_Increment(this, EventArgs.Empty);
    }

    void IncrementHighSpeed(object sender, EventArgs e) {
      Value_Increment(this, EventArgs.Empty);
    }

    /// <summary>
    /// Low speed ends only when Stop_Increment is called. Both rates then overlap. Elapsing after
    /// the release, it stops the fast timer again.
    /// </summary>
    void SpeedUpIncrement(object sender, EventArgs e) {
      if (UpContinuousTimer2 == null) {
        UpContinuousTimer2 = new Timer() {
          AutoReset = true,
          Interval = speed_high
        };
        UpContinuousTimer2.Elapsed += IncrementHighSpeed;
      }
      UpContinuousTimer2.Start();
      if (!IncrementSpeedUpTimer.Enabled) {
        UpContinuousTimer2.Stop();
      }
    }

    public void Start_DecrementTimerLowSpeed() {
      if (DownContinuousTimer1 == null) {
        DownContinuousTimer1 = new Timer() {
          AutoReset = true,
          Interval = speed_low
        };
        DownContinuousTimer1.Elapsed += DecrementLowSpeed;
      }
      if (DecrementSpeedUpTimer == null) {
        DecrementSpeedUpTimer = new Timer() {
          AutoReset = true,
          Interval = speedup_det_time
        };
        DecrementSpeedUpTimer.Elapsed += SpeedUpDecrement;
      }
      DownContinuousTimer1.Start();
      DecrementSpeedUpTimer.Start();
    }

    public void Stop_Decrement() {
      if (DecrementSpeedUpTimer != null) {
        DecrementSpeedUpTimer.Stop();
      }
      if (DownContinuousTimer1 != null) {
        DownContinuousTimer1.Stop();
      }
      if (DownContinuousTimer2 != null) {
        DownContinuousTimer2.Stop();
      }
    }

    void DecrementLowSpeed(object sender, EventArgs e) {
      Value_Decrement(this, EventArgs.Empty);
    }

    void DecrementHighSpeed(object sender, EventArgs e) {
      Value_Decrement(this, EventArgs.Empty);
    }

    /// <summary>
    /// Same speed-up rule as SpeedUpIncrement, applied to decrement.
    /// </summary>
    void SpeedUpDecrement(object sender, EventArgs e) {
      if (DownContinuousTimer2 == null) {
        DownContinuousTimer2 = new Timer() {
          AutoReset = true,
          Interval = speed_high
        };
        DownContinuousTimer2.Elapsed += DecrementHighSpeed;
      }
      DownContinuousTimer2.Start();
      if (!DecrementSpeedUpTimer.Enabled) {
        DownContinuousTimer2.Stop();
      }
    }
  }
}
