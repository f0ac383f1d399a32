// PureMVC stand-in: a named go-between for a view component and the notifications it hears.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
	public interface IMediator
	{
		string MediatorName { get; }
		object ViewComponent { get; set; }
		IList<string> ListNotificationInterests();
		void HandleNotification(INotification notification);
		void OnRegister();
		void OnRemove();
	}
}
