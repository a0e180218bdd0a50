/*
 * Shows a version-information window. The constructor sets the icon, the default button and the
 * title. After the window has loaded, a handler fills the labels from the executing assembly's
 * attributes and fills the text block from the license resource.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.VisualBasic.ApplicationServices;

namespace FX305_SolderingStationApp.Dialogs
{
    public partial class VerInfo : Window
    {
        public VerInfo()
        {
            InitializeComponent();
            imageControl.Source = new BitmapImage(new Uri("../Resources/daltelio_apri.ico", UriKind.Relative));
            // Makes pressing Enter activate the OK button, which closes the window.
            buttonOK.IsDefault = true;

            this.Title = Properties.Resources.VersionInfo_Title;
            Loaded += Loaded_event;

        }

        private void Loaded_event(object sender, RoutedEventArgs e)
        {
            AssemblyInfo aInfo = new AssemblyInfo(Assembly.GetExecutingAssembly());
            labelName.Content = aInfo.ProductName;
            labelVersion.Content = "Version " + aInfo.Version;
            labelCopyright.Content = aInfo.Copyright;
            labelDescription.Content = aInfo.Description;

                textBlock.Text = Properties.Resources.LICENSE;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
