/*
 * Edits a whole-number interval from 1 to 120 and exposes it as DivisionInterval. Typed text,
 * pasted text and the space key are filtered so that the box holds only digits. Every text change
 * checks the range again and enables or disables OK, so a true result means the value was in range
 * when the dialog closed.
 */
using FX305_SolderingStationApp.Properties;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TextBox = System.Windows.Controls.TextBox;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// FileDivisionInterval.xaml の相互作用ロジック
    /// </summary>
    public partial class FileDivisionIntervalDialog : Window
    {
        private readonly Regex _regex = new Regex("[^0-9]+"); // 整数値のみを許可する正規表現

        public FileDivisionIntervalDialog(string title, int interval)
        {
            this.InitializeComponent();
            this.buttonOK.IsDefault = true;
            this.Title = title;
            // Setting Text here raises TextChanged, which sets whether OK is enabled for the
            // starting value.
            this.intervalBox.Text = interval.ToString();
        }

        public int DivisionInterval
        {
            get
            {
                return int.Parse(this.intervalBox.Text);
            }
        }

        private void Interval_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The regex matches any non-digit, so input such as "a" or "-" is marked handled and
            // never reaches the box, while "7" passes through.
            e.Handled = _regex.IsMatch(e.Text);
        }

        private void Interval_Pasting(object sender, System.Windows.DataObjectPastingEventArgs e)
        {
            // テキスト貼り付け時のチェック
            var text = e.DataObject.GetData(typeof(string)) as string;
            // A paste that contains a non-digit anywhere, such as "12a", is rejected as a whole
            // rather than trimmed.
            if (text == null || _regex.IsMatch(text))
            {
                // テキストが取れなかった or 不正なものは無視
                e.CancelCommand();
            }
        }

        private void Interval_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // スペースキーの入力を抑止（IMEで入力可能なので念の為）
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void Interval_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The range is inclusive: 1 and 120 enable OK, while empty text, 0 and 121 disable it.
            // The empty check runs first, so DivisionInterval is never parsed from empty text.
            if (string.IsNullOrEmpty(this.intervalBox.Text) || this.DivisionInterval < 1 || this.DivisionInterval > 120)
            {
                this.buttonOK.IsEnabled = false;
            }
            else
            {
                this.buttonOK.IsEnabled = true;
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
