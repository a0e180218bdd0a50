using System.IO.Ports;
using System.Windows;

namespace FX305_SolderingStationApp.Dialogs
{
	/// <summary>
	/// Lists the serial ports present; OK with a port chosen gives DialogResult true and PortName.
	/// </summary>
	public partial class PortSelector : ExtensionWindow
	{
		public PortSelector()
		{
			InitializeComponent();
			comboBoxPort.ItemsSource = SerialPort.GetPortNames();
			comboBoxPort.SelectedIndex = 0;
		}

		public string PortName => comboBoxPort.SelectedItem as string;

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			if (PortName == null)
				return;
			DialogResult = true;
			Close();
		}
	}
}
