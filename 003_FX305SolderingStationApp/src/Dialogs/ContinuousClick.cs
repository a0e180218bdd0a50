/*
 * Turns a held button into repeated increment or decrement events. Start_* starts a 200 ms
 * low-speed timer and a 1500 ms speed-up timer. When the speed-up timer elapses, it starts a 30 ms
 * high-speed timer, and Stop_* stops all three. Each direction has its own three timers, created
 * on first start and reused, so each handler is attached once. Elapsed fires on thread-pool
 * threads because no SynchronizingObject is set, so subscribers run off the UI thread.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Timers;

namespace FX305_SolderingStationApp.Dialogs {
  [SuppressMessage("ReSharper", "Reliability.EventHandlerLeak.DotNet")]
  class ContinuousClick {
    /// <summary>
    /// Each timer stays null until its first Start_* or speed-up call creates it, so stop methods
    /// null-check it.
    /// </summary>
    public Timer UpLowSpeedTimer;
    public Timer UpHighSpeedTimer;
    public Timer IncrementSpeedUpTimer;
    public Timer DownLowSpeedTimer;
    public Timer DownHighSpeedTimer;
    public Timer DecrementSpeedUpTimer;

    public event EventHandler Value_Increment;
    public event EventHandler Value_Decrement;

    /// <summary>
    /// Intervals in milliseconds. Holding for 2000 ms gives low-speed ticks at 200, 400 … 2000,
    /// about 10. High-speed ticks start at 1500 and come every 30 ms, about 16 more, running
    /// alongside the low-speed ones.
    /// </summary>
    private readonly int speedup_det_time = 1500;
    private readonly int speed_low = 200;
    private readonly int speed_high = 30;

    public void Start_IncrementTimerLowSpeed() {
      if (UpLowSpeedTimer == null) {
        UpLowSpeedTimer = new Timer() {
          AutoReset = true,
          Interval = speed_low
        };
        UpLowSpeedTimer.Elapsed += IncrementLowSpeed;
      }
      // AutoReset keeps this timer elapsing every 1500 ms while held. Each later elapse restarts
      // the high-speed timer that is already running.
      if(IncrementSpeedUpTimer == null) {
        IncrementSpeedUpTimer = new Timer() {
          AutoReset = true,
          Interval = speedup_det_time
        };
        IncrementSpeedUpTimer.Elapsed += SpeedUpIncrement;
      }
      UpLowSpeedTimer.Start();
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
      if (UpLowSpeedTimer != null) {
        UpLowSpeedTimer.Stop();
      }
      if (UpHighSpeedTimer != null) {
        UpHighSpeedTimer.Stop();
      }
    }

    void IncrementLowSpeed(object sender, EventArgs e) {
      // The event is raised without a null check, so a handler must be attached before
      // Start_IncrementTimerLowSpeed.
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
      if (UpHighSpeedTimer == null) {
        UpHighSpeedTimer = new Timer() {
          AutoReset = true,
          Interval = speed_high
        };
        UpHighSpeedTimer.Elapsed += IncrementHighSpeed;
      }
      UpHighSpeedTimer.Start();
      if (!IncrementSpeedUpTimer.Enabled) {
        UpHighSpeedTimer.Stop();
      }
    }

    /// <summary>
    /// Mirrors Start_IncrementTimerLowSpeed with the decrement timers and Value_Decrement.
    /// </summary>
    public void Start_DecrementTimerLowSpeed() {
      if (DownLowSpeedTimer == null) {
        DownLowSpeedTimer = new Timer() {
          AutoReset = true,
          Interval = speed_low
        };
        DownLowSpeedTimer.Elapsed += DecrementLowSpeed;
      }
      if (DecrementSpeedUpTimer == null) {
        DecrementSpeedUpTimer = new Timer() {
          AutoReset = true,
          Interval = speedup_det_time
        };
        DecrementSpeedUpTimer.Elapsed += SpeedUpDecrement;
      }
      DownLowSpeedTimer.Start();
      DecrementSpeedUpTimer.Start();
    }

    /// <summary>
    /// Stops the speed-up timer first, as in Stop_Increment, so a late SpeedUpDecrement finds it
    /// disabled.
    /// </summary>
    public void Stop_Decrement() {
      if (DecrementSpeedUpTimer != null) {
        DecrementSpeedUpTimer.Stop();
      }
      if (DownLowSpeedTimer != null) {
        DownLowSpeedTimer.Stop();
      }
      if (DownHighSpeedTimer != null) {
        DownHighSpeedTimer.Stop();
      }
    }

    void DecrementLowSpeed(object sender, EventArgs e) {
      // Like Value_Increment, this needs a subscriber before the decrement timers start.
      Value_Decrement(this, EventArgs.Empty);
    }

    void DecrementHighSpeed(object sender, EventArgs e) {
      Value_Decrement(this, EventArgs.Empty);
    }

    void SpeedUpDecrement(object sender, EventArgs e) {
      if (DownHighSpeedTimer == null) {
        DownHighSpeedTimer = new Timer() {
          AutoReset = true,
          Interval = speed_high
        };
        DownHighSpeedTimer.Elapsed += DecrementHighSpeed;
      }
      DownHighSpeedTimer.Start();
      if (!DecrementSpeedUpTimer.Enabled) {
        DownHighSpeedTimer.Stop();
      }
    }
  }
}
