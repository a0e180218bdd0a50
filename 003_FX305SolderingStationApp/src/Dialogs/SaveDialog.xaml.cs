/*
 * Asks whether to save. YES, the Enter default, closes with DialogResult true. NO closes without
 * setting it, so ShowDialog returns false.
 */
using System.Windows;

namespace FX305_SolderingStationApp.Dialogs {
  public partial class SaveDialog : ExtensionWindow {
    public SaveDialog() {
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
