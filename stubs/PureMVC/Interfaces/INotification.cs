// PureMVC stand-in: a notification's name, body and type.
namespace PureMVC.Interfaces
{
	public interface INotification
	{
		string Name { get; }
		object Body { get; set; }
		string Type { get; set; }
	}
}
