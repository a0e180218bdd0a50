/*
 * Collects a new password typed twice and exposes it through Password. The caller shows the dialog
 * modally and should read Password only when the result is true. The title comes from the caller,
 * and the labels and the Cancel caption come from localized resources.
 */
using FX305_SolderingStationApp.Properties;
using System.Windows;
using System.Windows.Controls;

namespace FX305_SolderingStationApp.Dialogs
{
    /// <summary>
    /// ChangePasswordDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ChangePasswordDialog : Window
    {
        public ChangePasswordDialog(string title)
        {
            this.InitializeComponent();
            this.buttonOK.IsDefault = true;
            this.Title = title;
            this.labelNewPassword.Content = FX305_SolderingStationApp.Properties.Resources.Dialog_NewPassword;
            this.labelConfirmNewPassword.Content = FX305_SolderingStationApp.Properties.Resources.Dialog_ConfirmPassword;
            this.buttonCancel.Content = FX305_SolderingStationApp.Properties.Resources.Dialog_Cancel;
        }

        public string Password
        {
            get
            {
                return this.passwordBoxNew.Password;
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            string password = this.passwordBoxNew.Password;
            string confirmPassword = this.passwordBoxConfirmNew.Password;
            // If either box is empty, the handler returns and the dialog stays open with no
            // result, so the user can keep typing.
            if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(confirmPassword))
            {
                return;
            }
            // The comparison is ordinal and case-sensitive. A mismatch still closes the dialog,
            // but with no true result, so the caller sees the same outcome as Cancel.
            if (password.Equals(confirmPassword))
            {
                this.DialogResult = true;
            }
            Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
