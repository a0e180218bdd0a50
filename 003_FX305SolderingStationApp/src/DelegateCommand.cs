using System;
using System.Windows.Input;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// Command for XAML bindings that runs ExecuteHandler; it can always execute.
	/// </summary>
	public class DelegateCommand : ICommand
	{
		public Action<object> ExecuteHandler { get; set; }

		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			ExecuteHandler?.Invoke(parameter);
		}
	}
}
