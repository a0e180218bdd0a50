using System.ComponentModel;

namespace FX305_SolderingStationApp.Models
{
	/// <summary>
	/// The Help menu (version information of the program and of the station); it holds no state
	/// of its own, LogicModel only listens to it.
	/// </summary>
	public class ModelMenuHelp : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { }
			remove { }
		}
	}
}
