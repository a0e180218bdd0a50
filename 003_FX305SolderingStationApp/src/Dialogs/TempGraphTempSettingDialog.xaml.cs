/*
 * Code-behind for a dialog that edits the temperature graph's display range (maximum and minimum
 * display temperature) and scale interval on a clone of the GraphModel's TempGraphTempSetting. The
 * value boxes and buttonPanel are bound to that clone, so typing or sliding changes the copy and
 * not the model's setting. After content is rendered, a handler copies TempUnit from the model's
 * setting into the clone on each of its PropertyChanged events; closing detaches it, calls
 * InitializeSetting on the model's setting and replots. Text boxes take digits only, swallow Space
 * and turn empty text into "0". Each max/min button press moves one tick-grid step at once, then
 * hooks a step handler to ContinuousClick's timer until release; those handlers reach the controls
 * only through Dispatcher.Invoke and the public Get_/Set_ methods.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FX305_SolderingStationApp.Models;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// Interaction logic for TempGraphTempSettingDialog.xaml
    /// </summary>
    public partial class TempGraphTempSettingDialog : ExtensionWindow
    {
        /// <summary>
        /// Filled in OnContentRendered from the DataContext's ViewModel and null until then, which
        /// is why the Closing handler checks it before use.
        /// </summary>
        private GraphModel _model = null;

        /// <summary>
        /// 連続クリック処理を実行するクラス
        /// </summary>
        private ContinuousClick continuousClick = new ContinuousClick();

        /// <summary>
        /// Forwards the unit to the dialog's clone; removed when the dialog closes.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler _tempUnitForwarder;

        /// <summary>
        /// 半角数字のみ用正規表現
        /// </summary>
        private readonly Regex _regex = new Regex("^[0-9]+$");

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TempGraphTempSettingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Windowが開かれた直後に発生するイベント
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // Precondition: the DataContext must already be a ViewModel with a GraphModel when
            // content renders, because the next line dereferences _model without a check.
            _model = (this.DataContext as ViewModel)?.GraphModel;

            // 設定のコピーをDataContextに設定
            var clone = _model.TempGraphTempSetting.Clone();
            // The lambda captures the clone, so every PropertyChanged from the model's setting,
            // whichever property it names, copies the model's current TempUnit into the clone; the
            // user's other edits in the clone are left as they are.
            _tempUnitForwarder = (sender, ev) =>
            {
                // 値を取得してDataContextを更新
                clone.TempUnit = _model.TempGraphTempSetting.TempUnit;
            };
            // The handler is kept in a field so that Closing can remove this exact delegate; while
            // it is attached, the model's setting holds a reference to this dialog through it.
            _model.TempGraphTempSetting.PropertyChanged += _tempUnitForwarder;

            // Only these elements get the clone as DataContext; every other element keeps the
            // inherited DataContext, the ViewModel.
            this.minMax.DataContext = clone;
            this.maxDisplayTemp.DataContext = clone;
            this.minDisplayTemp.DataContext = clone;
            this.scaleInterval.DataContext = clone;
            this.buttonPanel.DataContext = clone;
        }

        /// <summary>
        /// 数値のみ入力を行う機構
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // 入力文字列が数字かどうかの判定
            e.Handled = !_regex.IsMatch(e.Text);
        }

        /// <summary>
        /// 数値のみ入力を行う機構
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void TextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // ペースト後の文字列が数字かどうかの判定
            var text = e.DataObject.GetData(typeof(string)) as string;
            // The whole paste is cancelled if it has no string form or contains any non-digit; the
            // pattern also rejects an empty string. For example, "120" is pasted, while "12.5" or
            // "-5" is refused.
            if (text == null || !_regex.IsMatch(text))
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// 目盛り間隔の値を減らす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void IntervalDownButton_Click(object sender, RoutedEventArgs e)
        {
            int inter;
            // Thanks to short-circuiting, int.Parse of scaleIntervalMin is reached only when the
            // box's own text parsed; at or below that lower bound nothing changes.
            if (int.TryParse(this.scaleInterval.Text, out inter) && inter <= int.Parse(this.scaleIntervalMin.Text))
            {
                return;
            }

            // Snaps to the last entry of the slider's explicit Ticks list that is strictly below
            // the current value, which is the largest one when Ticks is in ascending order; e.g.
            // with Ticks 1, 2, 5, 10 and a current 7, the slider goes to 5.
            this.scaleIntervalSlider.Value = this.scaleIntervalSlider.Ticks.Last((double tick) => tick < inter);

        }

        /// <summary>
        /// 目盛り間隔の値を増やす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void IntervalUpButton_Click(object sender, RoutedEventArgs e)
        {
            int inter;
            // Same short-circuit guard as the down button, against the upper bound shown in
            // scaleIntervalMax.
            if (int.TryParse(this.scaleInterval.Text, out inter) && int.Parse(this.scaleIntervalMax.Text) <= inter)
            {
                return;
            }

            // Takes the first tick strictly above the current value; e.g. with Ticks 1, 2, 5, 10
            // and a current 7, the slider goes to 10.
            this.scaleIntervalSlider.Value = this.scaleIntervalSlider.Ticks.First((double tick) => inter < tick);
        }

        /// <summary>
        /// Space入力無効
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void SettingTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is blocked here because WPF does not raise PreviewTextInput for it, so the
            // digit filter alone would let it through.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 中身が空白ならば0に変換
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void SettingTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            // An emptied box becomes "0" so the numeric binding is not handed an empty string.
            // Setting Text raises TextChanged again, which then sees "0" and does nothing.
            if (textBox.Text == "")
            {
                textBox.Text = "0";
                // Selecting the inserted 0 lets the next typed digit replace it, so clearing and
                // typing 5 gives "5" rather than "05".
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Window終了時に呼ばれるイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void TempGraphTempSetting_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // _model is still null if the window closes before its content rendered, and then
            // there is no handler to remove.
            if (_model != null)
            {
                // Removes the TempUnit forwarder so that later changes to the model's setting no
                // longer update a clone that belongs to a closed dialog.
                _model.TempGraphTempSetting.PropertyChanged -= _tempUnitForwarder;
            }

            // 保存された設定値への戻し
            _model?.TempGraphTempSetting.InitializeSetting();

            // グラフ範囲、目盛り間隔を設定から読み込み更新
            _model?.RePlotGraph();
        }

        #region 上下限のスライダー管理
        /// <summary>
        /// 表示温度の最大値を減らす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MaxDisplayTempDownButton_Downed(object sender, MouseButtonEventArgs e)
        {
            // An unparsable box leaves parseResult false, which skips the guard; the value is then
            // read as 0 by the walk below.
            int maxDisplayTempTemp;
            bool parseResult = int.TryParse(this.maxDisplayTemp.Text, out maxDisplayTempTemp);
            int maxDisplayTempMin;
            // maxMin and maxMax hold the bounds as text; text that does not parse gives 0 here.
            int.TryParse(this.maxMin.Text, out maxDisplayTempMin);

            // 現在値がその値以下の場合は更新しない
            if (parseResult && maxDisplayTempTemp <= maxDisplayTempMin)
            {
                return;
            }

            int maxDisplayTempMax;
            int.TryParse(this.maxMax.Text, out maxDisplayTempMax);

            // Walks the tick grid down from the upper bound instead of subtracting from the
            // current value, so an off-grid value lands on the grid. E.g. bounds 100..500,
            // TickFrequency 50, current 320: it tries 500, 450, 400 and 350, then 300 < 320, and
            // the slider is set to 300.
            for (int i = 0; ; i++)
            {
                double value = maxDisplayTempMax - this.maxSlider.TickFrequency * i;    // 1つ前の値から見て1つ小さい値

                // 減らした値が条件以下の場合は更新する
                if (value < maxDisplayTempTemp)
                {
                    this.maxSlider.Value = value;
                    break;
                }

                // 減らした値が上下限じゃない&下限より小さくなるまで繰り返し
                if (maxDisplayTempMin >= value)
                {
                    break;
                }
            }

            // 最大値の値を連続で減らす
            this.continuousClick.Value_Decrement += MaxDisplayTempDecrement;
            // After the immediate step, ContinuousClick repeats the same step on its timer while
            // the button is held; the Upped handler stops it.
            this.continuousClick.Start_DecrementTimerLowSpeed();
        }

        /// <summary>
        /// Stops the repeat and removes the handler added on press; without the -=, each new press
        /// would add another subscription, and a single timer tick would then step several times.
        /// </summary>
        private void MaxDisplayTempDownButton_Upped(object sender, MouseButtonEventArgs e)
        {
            this.continuousClick.Stop_Decrement();
            this.continuousClick.Value_Decrement -= MaxDisplayTempDecrement;
        }

        /// <summary>
        /// Same grid step as MaxDisplayTempDownButton_Downed, run on each timer tick. Every control
        /// read and the slider write go through Dispatcher.Invoke, which runs the call on the
        /// window's thread and waits, so this works whichever thread raises the event.
        /// </summary>
        private void MaxDisplayTempDecrement(object sender, EventArgs e)
        {
            // The four inputs are read first, one synchronous Invoke each; the arithmetic below
            // then works on these snapshots off the UI thread.
            string maxDisplayTemp = this.Dispatcher.Invoke(this.Get_MaxDisplayTemp);
            string maxMax = this.Dispatcher.Invoke(this.Get_MaxValueMaxDisplayTemp);
            string maxMin = this.Dispatcher.Invoke(this.Get_MinValueMaxDisplayTemp);
            double tickFrequency = this.Dispatcher.Invoke(this.Get_MaxSliderTickFrequency);

            int maxDisplayTempTemp;
            bool parseResult = int.TryParse(maxDisplayTemp, out maxDisplayTempTemp);

            int maxDisplayTempMin;
            int.TryParse(maxMin, out maxDisplayTempMin);

            // 現在値がその値以下の場合は更新しない
            if (parseResult && maxDisplayTempTemp <= maxDisplayTempMin)
            {
                return;
            }

            int maxDisplayTempMax;
            int.TryParse(maxMax, out maxDisplayTempMax);

            for (int i = 0; ; i++)
            {
                double value = maxDisplayTempMax - tickFrequency * i;    // 1つ前の値から見て1つ小さい値

                // 減らした値が条件以下の場合は更新する
                if (value < maxDisplayTempTemp)
                {
                    // Here return ends the method just as break would.
                    this.Dispatcher.Invoke(new Action<double>(this.Set_MaxSliderValue), value);
                    return;
                }

                // 減らした値が上下限じゃない&下限より小さくなるまで繰り返し
                if (maxDisplayTempMin >= value)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 表示温度の最大値を増やす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MaxDisplayTempUpButton_Downed(object sender, MouseButtonEventArgs e)
        {
            int maxDisplayTempTemp;
            bool parseResult = int.TryParse(this.maxDisplayTemp.Text, out maxDisplayTempTemp);
            int maxDisplayTempMax;
            int.TryParse(this.maxMax.Text, out maxDisplayTempMax);

            // 現在値がその値以上の場合は更新しない
            if (parseResult && maxDisplayTempMax <= maxDisplayTempTemp)
            {
                // Already at or above the upper bound: no step and no repeat timer either, since
                // the method ends before the subscription.
                return;
            }

            int maxDisplayTempMin;
            int.TryParse(this.maxMin.Text, out maxDisplayTempMin);

            // Walks up from the lower bound in TickFrequency steps and takes the first grid value
            // strictly above the current value. E.g. bounds 100..500, TickFrequency 50, current
            // 320: it tries 100 through 300, then 350 > 320, and the slider is set to 350.
            for (int i = 0; ; i++)
            {
                double value = maxDisplayTempMin + this.maxSlider.TickFrequency * i;    // 1つ前の値から見て1つ大きい値

                // 増やした値がその値以下の場合は更新する
                if (maxDisplayTempTemp < value)
                {
                    this.maxSlider.Value = value;
                    break;
                }

                // 増やした値が上下限じゃない&上限より大きくなるまで繰り返し
                if (value >= maxDisplayTempMax)
                {
                    break;
                }
            }

            // 最大値の値を連続で増やす
            this.continuousClick.Value_Increment += MaxDisplayTempIncrement;
            this.continuousClick.Start_IncrementTimerLowSpeed();
        }

        /// <summary>
        /// Counterpart of MaxDisplayTempDownButton_Upped for the increment event; it removes the
        /// same handler its press added.
        /// </summary>
        private void MaxDisplayTempUpButton_Upped(object sender, MouseButtonEventArgs e)
        {
            this.continuousClick.Stop_Increment();
            this.continuousClick.Value_Increment -= MaxDisplayTempIncrement;
        }

        /// <summary>
        /// Same thread rule as MaxDisplayTempDecrement.
        /// </summary>
        private void MaxDisplayTempIncrement(object sender, EventArgs e)
        {
            // Mirrors the walk in MaxDisplayTempUpButton_Downed, using values read from the
            // controls through the dispatcher.
            string maxDisplayTemp = this.Dispatcher.Invoke(this.Get_MaxDisplayTemp);
            string maxMax = this.Dispatcher.Invoke(this.Get_MaxValueMaxDisplayTemp);
            string maxMin = this.Dispatcher.Invoke(this.Get_MinValueMaxDisplayTemp);
            double tickFrequency = this.Dispatcher.Invoke(this.Get_MaxSliderTickFrequency);

            int maxDisplayTempTemp;
            bool parseResult = int.TryParse(maxDisplayTemp, out maxDisplayTempTemp);

            int maxDisplayTempMax;
            int.TryParse(maxMax, out maxDisplayTempMax);

            // 現在値がその値以上の場合は更新しない
            if (parseResult && maxDisplayTempMax <= maxDisplayTempTemp)
            {
                return;
            }

            int maxDisplayTempMin;
            int.TryParse(maxMin, out maxDisplayTempMin);

            for (int i = 0; ; i++)
            {
                double value = maxDisplayTempMin + tickFrequency * i;    // 1つ前の値から見て1つ大きい値

                // 増やした値がその値以下の場合は更新する
                if (maxDisplayTempTemp < value)
                {
                    this.Dispatcher.Invoke(new Action<double>(this.Set_MaxSliderValue), value);
                    break;
                }

                // 増やした値が上下限じゃない&上限より大きくなるまで繰り返し
                if (value >= maxDisplayTempMax)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 表示温度の最小値を減らす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MinDisplayTempDownButton_Downed(object sender, MouseButtonEventArgs e)
        {
            // The minimum display temperature uses the same scheme as the maximum, but with
            // minSlider and the bounds held as text in minMin and minMax.
            int minDisplayTempTemp;
            bool parseResult = int.TryParse(this.minDisplayTemp.Text, out minDisplayTempTemp);

            int minDisplayTempMin;
            int.TryParse(this.minMin.Text, out minDisplayTempMin);

            // 現在値がその値以下の場合は更新しない
            if (parseResult && minDisplayTempTemp <= minDisplayTempMin)
            {
                return;
            }

            int minDisplayTempMax;
            int.TryParse(this.minMax.Text, out minDisplayTempMax);

            // E.g. bounds 0..300, TickFrequency 10, current 45: the walk tries 300 down to 50,
            // then 40 < 45, and minSlider is set to 40.
            for (int i = 0; ; i++)
            {
                double value = minDisplayTempMax - this.minSlider.TickFrequency * i;    // 1つ前の値から見て1つ小さい値

                // 減らした値が条件以下の場合は更新する
                if (value < minDisplayTempTemp)
                {
                    this.minSlider.Value = value;
                    break;
                }

                // 減らした値が上下限じゃない&下限より小さくなるまで繰り返し
                if (minDisplayTempMin >= value)
                {
                    break;
                }
            }

            // 最小値の値を連続で減らす
            this.continuousClick.Value_Decrement += MinDisplayTempDecrement;
            // Started only after the immediate step; MinDisplayTempDownButton_Upped stops it and
            // unsubscribes.
            this.continuousClick.Start_DecrementTimerLowSpeed();
        }

        private void MinDisplayTempDownButton_Upped(object sender, MouseButtonEventArgs e)
        {
            this.continuousClick.Stop_Decrement();
            this.continuousClick.Value_Decrement -= MinDisplayTempDecrement;
        }

        /// <summary>
        /// Timer-driven copy of MinDisplayTempDownButton_Downed, reading and writing the controls
        /// only through Dispatcher.Invoke.
        /// </summary>
        private void MinDisplayTempDecrement(object sender, EventArgs e)
        {
            string minDisplayTemp = this.Dispatcher.Invoke(this.Get_MinDisplayTemp);
            string minMax = this.Dispatcher.Invoke(this.Get_MaxValueMinDisplayTemp);
            string minMin = this.Dispatcher.Invoke(this.Get_MinValueMinDisplayTemp);
            double tickFrequency = this.Dispatcher.Invoke(this.Get_MinSliderTickFrequency);

            int minDisplayTempTemp;
            bool parseResult = int.TryParse(minDisplayTemp, out minDisplayTempTemp);

            int minDisplayTempMin;
            int.TryParse(minMin, out minDisplayTempMin);

            // 現在値がその値以下の場合は更新しない
            if (parseResult && minDisplayTempTemp <= minDisplayTempMin)
            {
                return;
            }

            int minDisplayTempMax;
            int.TryParse(minMax, out minDisplayTempMax);

            for (int i = 0; ; i++)
            {
                double value = minDisplayTempMax - tickFrequency * i;    // 1つ前の値から見て1つ小さい値

                // 減らした値が条件以下の場合は更新する
                if (value < minDisplayTempTemp)
                {
                    this.Dispatcher.Invoke(new Action<double>(this.Set_MinSliderValue), value);
                    break;
                }

                // 減らした値が上下限じゃない&下限より小さくなるまで繰り返し
                if (minDisplayTempMin >= value)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 表示温度の最小値を増やす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void MinDisplayTempUpButton_Downed(object sender, MouseButtonEventArgs e)
        {
            int minDisplayTempTemp;
            bool parseResult = int.TryParse(this.minDisplayTemp.Text, out minDisplayTempTemp);
            int minDisplayTempMax;
            int.TryParse(this.minMax.Text, out minDisplayTempMax);

            // 現在値がその値以上の場合は更新しない
            if (parseResult && minDisplayTempMax <= minDisplayTempTemp)
            {
                return;
            }

            int minDisplayTempMin;
            int.TryParse(this.minMin.Text, out minDisplayTempMin);

            for (int i = 0; ; i++)
            {
                // E.g. bounds 0..300, TickFrequency 10, current 45: the walk tries 0 up to 40,
                // then 50 > 45, and minSlider is set to 50.
                double value = minDisplayTempMin + this.minSlider.TickFrequency * i;    // 1つ前の値から見て1つ大きい値

                // 増やした値がその値以下の場合は更新する
                if (minDisplayTempTemp < value)
                {
                    this.minSlider.Value = value;
                    break;
                }

                // 増やした値が上下限じゃない&上限より大きくなるまで繰り返し
                if (value >= minDisplayTempMax)
                {
                    break;
                }
            }

            // 最小値の値を連続で増やす
            this.continuousClick.Value_Increment += MinDisplayTempIncrement;
            this.continuousClick.Start_IncrementTimerLowSpeed();
        }

        private void MinDisplayTempUpButton_Upped(object sender, MouseButtonEventArgs e)
        {
            this.continuousClick.Stop_Increment();
            this.continuousClick.Value_Increment -= MinDisplayTempIncrement;
        }

        /// <summary>
        /// Timer-driven copy of MinDisplayTempUpButton_Downed, with the same dispatcher rule as the
        /// other step handlers.
        /// </summary>
        private void MinDisplayTempIncrement(object sender, EventArgs e)
        {
            string minDisplayTemp = this.Dispatcher.Invoke(this.Get_MinDisplayTemp);
            string minMax = this.Dispatcher.Invoke(this.Get_MaxValueMinDisplayTemp);
            string minMin = this.Dispatcher.Invoke(this.Get_MinValueMinDisplayTemp);
            double tickFrequency = this.Dispatcher.Invoke(this.Get_MinSliderTickFrequency);

            int minDisplayTempTemp;
            bool parseResult = int.TryParse(minDisplayTemp, out minDisplayTempTemp);

            int minDisplayTempMax;
            int.TryParse(minMax, out minDisplayTempMax);

            // 現在値がその値以上の場合は更新しない
            if (parseResult && minDisplayTempMax <= minDisplayTempTemp)
            {
                return;
            }

            int minDisplayTempMin;
            int.TryParse(minMin, out minDisplayTempMin);

            for (int i = 0; ; i++)
            {
                double value = minDisplayTempMin + tickFrequency * i;    // 1つ前の値から見て1つ大きい値

                // 増やした値がその値以下の場合は更新する
                if (minDisplayTempTemp < value)
                {
                    this.Dispatcher.Invoke(new Action<double>(this.Set_MinSliderValue), value);
                    break;
                }

                // 増やした値が上下限じゃない&上限より大きくなるまで繰り返し
                if (value >= minDisplayTempMax)
                {
                    break;
                }
            }
        }
        #endregion

        #region 連続クリック用メソッド
        /// <summary>
        /// 表示温度の最大値テキストボックスのテキストを取得
        /// </summary>
        /// <returns>表示温度最大値のテキストボックステキスト</returns>
        public string Get_MaxDisplayTemp()
        {
            // The Get_ and Set_ methods in this region are the only way the timer handlers touch
            // controls, each called through Dispatcher.Invoke.
            return this.maxDisplayTemp.Text;
        }

        /// <summary>
        /// 表示温度最大値の最小値を取得
        /// </summary>
        /// <returns>表示温度最大値のスライダー最小値</returns>
        public string Get_MinValueMaxDisplayTemp()
        {
            return this.maxMin.Text;
        }

        /// <summary>
        /// 表示温度最大値の最大値を取得
        /// </summary>
        /// <returns>表示温度最大値のスライダー最大値</returns>
        public string Get_MaxValueMaxDisplayTemp()
        {
            return this.maxMax.Text;
        }

        /// <summary>
        /// 表示温度の最小値テキストボックスのテキストを取得
        /// </summary>
        /// <returns>表示温度最小値</returns>
        public string Get_MinDisplayTemp()
        {
            return this.minDisplayTemp.Text;
        }

        /// <summary>
        /// 表示温度の最小値のスライダー最小値を取得
        /// </summary>
        /// <returns>表示温度最小値のスライダー最小値</returns>
        public string Get_MinValueMinDisplayTemp()
        {
            return this.minMin.Text;
        }

        /// <summary>
        /// 表示温度の最小値のスライダー最大値を取得
        /// </summary>
        /// <returns>表示温度最小値のスライダー最大値</returns>
        public string Get_MaxValueMinDisplayTemp()
        {
            return this.minMax.Text;
        }

        /// <summary>
        /// 表示温度の最大値スライダー目盛りの値を取得
        /// </summary>
        /// <returns>スライダー目盛りの値</returns>
        public double Get_MaxSliderTickFrequency()
        {
            return this.maxSlider.TickFrequency;
        }

        /// <summary>
        /// 表示温度の最小値スライダー目盛りの値を取得
        /// </summary>
        /// <returns>スライダー目盛りの値</returns>
        public double Get_MinSliderTickFrequency()
        {
            return this.minSlider.TickFrequency;
        }

        /// <summary>
        /// 表示温度最大値のスライダーに値を設定
        /// </summary>
        /// <param name="value">設定する値</param>
        public void Set_MaxSliderValue(double value)
        {
            // Slider.Value is coerced by WPF into the slider's Minimum..Maximum range, so an
            // out-of-range value is stored clamped.
            this.maxSlider.Value = value;
        }

        /// <summary>
        /// 表示温度最小値のスライダーに値を設定
        /// </summary>
        /// <param name="value">設定する値</param>
        public void Set_MinSliderValue(double value)
        {
            this.minSlider.Value = value;
        }
        #endregion
    }
}
