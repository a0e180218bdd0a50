using System;
using System.Timers;

namespace UartCommunicator
{
    /// <summary>
    /// One-shot response timer; TimeoutOccurred is raised once per Start unless Stop comes first.
    /// </summary>
    internal class TimeoutManager
    {
        /// <summary>
        /// 一定時間の経過時間を管理するタイマー
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Startから、Stopかタイムアウトまでの間はtrue
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// タイムアウトしたことを知らせるイベント
        /// </summary>
        public event Action TimeoutOccurred;

        /// <summary>
        /// 一定時間の経過時間を管理するタイマーを起こす
        /// </summary>
        /// <param name="timeoutPeriod">タイムアウト時間</param>
        public TimeoutManager(int timeoutPeriod)
        {
            // AutoReset false makes the timer fire a single time; a value of zero or less throws
            // from the Timer constructor.
            _timer = new Timer(timeoutPeriod){ AutoReset = false };
            _timer.Elapsed += OnTimeout;
        }

        /// <summary>
        /// タイマーを開始させる
        /// </summary>
        public void Start()
        {
            lock (_timer)
            {
                _isRunning = true;
                _timer.Start();
            }
        }

        /// <summary>
        /// タイマーを停止する
        /// </summary>
        public void Stop()
        {
            lock (_timer)
            {
                _isRunning = false;
                _timer.Stop();
            }
        }

        /// <summary>
        /// タイムアウト時に呼ばれる時のタイマーのイベント
        /// 外部向けにTimeoutOccurredを発行する
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントの引数</param>
        private void OnTimeout(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread, not the caller's thread, so handlers must tolerate
            // that. An elapse that a Stop overtook is dropped.
            lock (_timer)
            {
                if (!_isRunning)
                {
                    return;
                }
                _isRunning = false;
            }
            TimeoutOccurred?.Invoke();
        }
    }
}
