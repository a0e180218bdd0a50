/*
 * Offers two choices. Password entry is the default button and closes with a true result. Monitor
 * mode closes without setting a result, so only true means the user chose password entry.
 */
using System.Windows;
using System.Windows.Controls;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// ModeSelectionDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ModeSelectionDialog : ExtensionWindow
    {
        public ModeSelectionDialog()
        {
            this.InitializeComponent();
            this.buttonInputPassword.IsDefault = true;
        }

        private void ButtonInputPassword_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        private void ButtonMonitorMode_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
