// PureMVC stand-in: a method and its owner, called with each notification of a name.
namespace PureMVC.Interfaces
{
	public interface IObserver
	{
		object NotifyContext { get; }
		void NotifyObserver(INotification notification);
		bool CompareNotifyContext(object obj);
	}
}
