/*
 * Shows a no-save notice. OK, the Enter default, closes it with DialogResult true.
 */
using System.Windows;

namespace FX305_SolderingStationApp.Dialogs {
  public partial class NoSaveDialog : ExtensionWindow {
    public NoSaveDialog() {
      InitializeComponent();
      buttonOK.IsDefault = true;
    }

    void ButtonOK_Click(object sender, RoutedEventArgs e) {
      DialogResult = true;
      Close();
    }
  }
}
