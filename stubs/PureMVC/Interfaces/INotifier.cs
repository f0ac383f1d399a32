// PureMVC stand-in: anything that sends notifications through the facade.
namespace PureMVC.Interfaces
{
	public interface INotifier
	{
		void SendNotification(string notificationName);
		void SendNotification(string notificationName, object body);
		void SendNotification(string notificationName, object body, string type);
	}
}
