/*
 * Lets the user type a folder path or browse for one, and returns the text box contents as Path.
 * Browsing opens a folder picker from the Windows API Code Pack and writes the chosen folder back
 * into the box. OK sets a true result for whatever text the box holds.
 */
using System.Windows;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// FileLocationSelector.xaml の相互作用ロジック
    /// </summary>
    public partial class FileLocationSelector : Window
    {
        public FileLocationSelector(string caption, string location)
        {
            this.InitializeComponent();
            this.textboxLocation.Text = location;
            this.Title = caption;
            this.buttonOK.IsDefault = true;
        }

        private void ButtonOpenDialog_Click(object sender, RoutedEventArgs e)
        {
            // The picker starts at the folder typed in the box, or at the root of the C: drive
            // when the box is empty. Cancelling the picker leaves the box unchanged.
            var dialog = new CommonOpenFileDialog(Title)
            {
                IsFolderPicker = true,
                InitialDirectory = string.IsNullOrEmpty(this.textboxLocation.Text) ? "C:\\" : this.textboxLocation.Text
            };

            if (dialog.ShowDialog(this) == CommonFileDialogResult.Ok)
            {
                textboxLocation.Text = dialog.FileName;
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// ダイアログにて選択したパス
        /// </summary>
        public string Path
        {
            get
            {
                return this.textboxLocation.Text;
            }
        }
    }
}
