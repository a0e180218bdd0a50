/*
 * Asks whether to exit. YES, the Enter default, closes with DialogResult true. NO closes without
 * setting it, so ShowDialog returns false.
 */
using System.Windows;

namespace FX305_SolderingStationApp.Dialogs {
  public partial class ExitDialog : ExtensionWindow {
    public ExitDialog() {
      InitializeComponent();
      buttonYES.IsDefault = true;
    }

    void ButtonYES_Click(object sender, RoutedEventArgs e) {
      DialogResult = true;
      Close();
    }

    void ButtonNO_Click(object sender, RoutedEventArgs e) {
      Close();
    }
  }
}
