/*
 * Reports a missing connection. OK, the Enter default, sets DialogResult true. The Closing handler
 * sets it again, so closing by other means also yields true.
 */
using System.ComponentModel;
using System.Windows;

namespace FX305_SolderingStationApp.Dialogs {
  public partial class NotConnectDialog : ExtensionWindow {
    public NotConnectDialog() {
      InitializeComponent();
      buttonOK.IsDefault = true;
    }

    void ButtonOK_Click(object sender, RoutedEventArgs e) {
      DialogResult = true;
      Close();
    }

    void NotConnectDialog_Closing(object sender, CancelEventArgs e) {
      DialogResult = true;
    }
  }
}
