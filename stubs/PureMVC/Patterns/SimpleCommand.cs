// PureMVC stand-in: a command that runs once per notification.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class SimpleCommand : Notifier, ICommand
	{
		public virtual void Execute(INotification notification)
		{
		}
	}
}
