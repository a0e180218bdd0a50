/*
 * Code-behind for a dialog that edits the temperature graph's time settings, display time and
 * interval, on a clone of the GraphModel's TempGraphTimeSetting bound to the displayTime and
 * interval boxes and buttonPanel. Typed and pasted text must match ^[0-9]+$, Space is swallowed
 * and an emptied box becomes "0". The down and up buttons move single steps, with no
 * press-and-hold repeat: display time walks a TickFrequency grid between the bounds shown in
 * displayTimeMin and displayTimeMax, and interval jumps to the neighbouring entry of its slider's
 * Ticks list. Closing calls InitializeSetting on the model's setting and replots the graph.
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
    /// Interaction logic for TempGraphTimeSettingDialog.xaml
    /// </summary>
    public partial class TempGraphTimeSettingDialog : ExtensionWindow
    {
        /// <summary>
        /// 半角数字のみ用正規表現
        /// </summary>
        private readonly Regex _regex = new Regex("^[0-9]+$");
        /// <summary>
        /// Filled in OnContentRendered; the Closing handler checks it for null because it stays
        /// null if the window closes before then.
        /// </summary>
        private GraphModel _model = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TempGraphTimeSettingDialog()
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

            // Precondition: the DataContext must be a ViewModel with a GraphModel, since the next
            // line dereferences _model without a check.
            _model = (this.DataContext as ViewModel)?.GraphModel;

            // 設定のコピーをDataContextに設定
            var copiedTempGraphTimeSetting= _model.TempGraphTimeSetting.Clone();
            // The clone is taken once, so later changes to the model's setting do not reach it
            // while the dialog is open.
            this.displayTime.DataContext = copiedTempGraphTimeSetting;
            this.interval.DataContext = copiedTempGraphTimeSetting;
            this.buttonPanel.DataContext = copiedTempGraphTimeSetting;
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
            // Pastes that are not text, or that are not all digits, are dropped so that the slider
            // binding is not fed a non-numeric string.
            if (text == null || !_regex.IsMatch(text))
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// 表示時間の値を減らす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void DisplayTimeDownButton_Click(object sender, RoutedEventArgs e)
        {
            int displayTimeTemp;
            // Unparsable text leaves parseResult false, skips the guard and is read as 0 by the
            // walk.
            bool parseResult = int.TryParse(this.displayTime.Text, out displayTimeTemp);

            int displayTimeMin;
            int.TryParse(this.displayTimeMin.Text, out displayTimeMin);

            // 現在値がその値以下の場合は更新しない
            if (parseResult && displayTimeTemp <= displayTimeMin)
            {
                return;
            }

            int displayTimeMax;
            int.TryParse(this.displayTimeMax.Text, out displayTimeMax);

            for (int i = 0; ; i++)
            {
                // Counts down from the upper bound, so off-grid values land on the grid; e.g.
                // bounds 10..600, TickFrequency 10, current 35: the walk tries 600 down to 40,
                // then 30 < 35, and the slider is set to 30.
                double nextValue = displayTimeMax - this.displayTimeSlider.TickFrequency * i;    // 1つ前の値から見て1つ小さい値

                // 減らした値が条件以下の場合は更新する
                if (nextValue < displayTimeTemp)
                {
                    this.displayTimeSlider.Value = nextValue;
                    break;
                }

                // 減らした値が上下限じゃない&下限より小さくなるまで繰り返し
                if (displayTimeMin >= nextValue)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 表示時間の値を増やす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void DisplayTimeUpButton_Click(object sender, RoutedEventArgs e)
        {
            int displayTimeTemp;
            bool parseResult = int.TryParse(this.displayTime.Text, out displayTimeTemp);

            int displayTimeMax;
            int.TryParse(this.displayTimeMax.Text, out displayTimeMax);

            // 現在値がその値以上の場合は更新しない
            if (parseResult && displayTimeMax <= displayTimeTemp)
            {
                return;
            }

            int displayTimeMin;
            int.TryParse(this.displayTimeMin.Text, out displayTimeMin);

            for (int i = 0; ; i++)
            {
                // Counts up from the lower bound; with the same bounds and current 35, the walk
                // tries 10 through 30, then 40 > 35, and the slider is set to 40.
                double nextValue = displayTimeMin + this.displayTimeSlider.TickFrequency * i;    // 1つ前の値から見て1つ大きい値
                                                                                         // 増やした値がその値以下の場合は更新する
                if (displayTimeTemp < nextValue)
                {
                    this.displayTimeSlider.Value = nextValue;
                    break;
                }

                // 増やした値が上下限じゃない&上限より大きくなるまで繰り返し
                if (nextValue >= displayTimeMax)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 間隔の値を減らす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void IntervalDownButton_Click(object sender, RoutedEventArgs e)
        {
            int inter;
            // The bound label is parsed only when the box's own text parsed; at or below
            // intervalMin nothing changes.
            if (int.TryParse(this.interval.Text, out inter) && inter <= int.Parse(this.intervalMin.Text))
            {
                return;
            }

            // Largest tick below the current value when Ticks is ascending; e.g. Ticks 1, 5, 10
            // and current 7 gives 5.
            this.intervalSlider.Value = this.intervalSlider.Ticks.Last((double tick) => tick < inter);
        }

        /// <summary>
        /// 間隔の値を増やす
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void IntervalUpButton_Click(object sender, RoutedEventArgs e)
        {
            int inter;
            if (int.TryParse(this.interval.Text, out inter) && int.Parse(this.intervalMax.Text) <= inter)
            {
                return;
            }

            // First tick strictly above the current value; e.g. Ticks 1, 5, 10 and current 7 gives
            // 10.
            this.intervalSlider.Value = this.intervalSlider.Ticks.First((double tick) => inter < tick);
        }

        /// <summary>
        /// Space入力無効
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void SettingTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // WPF does not raise PreviewTextInput for Space, so it is blocked here instead.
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

            // Setting "0" re-raises TextChanged, which then finds the box non-empty and stops;
            // SelectAll lets the next digit replace the 0.
            if (textBox.Text == "")
            {
                textBox.Text = "0";
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Window終了時に呼ばれるイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void TempGraphTimeSetting_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 保存された設定値への戻し
            _model?.TempGraphTimeSetting.InitializeSetting();

            // グラフ範囲、目盛り間隔を設定から読み込み更新
            _model?.RePlotGraph();
        }
    }
}
