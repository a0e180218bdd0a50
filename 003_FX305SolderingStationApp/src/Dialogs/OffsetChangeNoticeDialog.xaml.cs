/*
 * Shows a notice window that closes with a true dialog result when OK is clicked, or when Enter is
 * pressed, since OK is the default button.
 */
using System.Windows;
using System.Windows.Controls;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// Interaction logic for OffsetChangeNoticeDialog.xaml
    /// </summary>
    public partial class OffsetChangeNoticeDialog : ExtensionWindow
    {
        public OffsetChangeNoticeDialog()
        {
            this.InitializeComponent();
            this.buttonOK.IsDefault = true;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // This lets a ShowDialog caller tell OK apart from other ways of closing the window.
            this.DialogResult = true;
            Close();
        }
    }
}
