using System;
using System.Windows.Input;

namespace FX305_SolderingStationApp
{
	/// <summary>
	/// Command for XAML bindings that runs ExecuteHandler; it can execute while CanExecuteHandler
	/// (none: always) says so, asked again whenever WPF requeries its commands.
	/// </summary>
	public class DelegateCommand : ICommand
	{
		public Action<object> ExecuteHandler { get; set; }
		public Func<object, bool> CanExecuteHandler { get; set; }

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return CanExecuteHandler?.Invoke(parameter) ?? true;
		}

		public void Execute(object parameter)
		{
			ExecuteHandler?.Invoke(parameter);
		}
	}
}
