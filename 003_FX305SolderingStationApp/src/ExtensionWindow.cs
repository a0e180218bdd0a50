using System.Windows;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// Common base of the main window and the dialogs declared as local:ExtensionWindow in XAML.
	/// </summary>
	public class ExtensionWindow : Window
	{
		public ExtensionWindow()
		{
		}
	}
}
