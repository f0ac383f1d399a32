// PureMVC stand-in: the base of commands, proxies and mediators, which reach the facade through it.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Notifier : INotifier
	{
		protected IFacade Facade
		{
			get { return PureMVC.Patterns.Facade.Instance; }
		}

		public void SendNotification(string notificationName)
		{
			Facade.SendNotification(notificationName);
		}

		public void SendNotification(string notificationName, object body)
		{
			Facade.SendNotification(notificationName, body);
		}

		public void SendNotification(string notificationName, object body, string type)
		{
			Facade.SendNotification(notificationName, body, type);
		}
	}
}
