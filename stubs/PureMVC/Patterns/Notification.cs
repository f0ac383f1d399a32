// PureMVC stand-in: a notification's name, body and type.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Notification : INotification
	{
		public Notification(string name, object body = null, string type = null)
		{
			Name = name;
			Body = body;
			Type = type;
		}

		public string Name { get; private set; }
		public object Body { get; set; }
		public string Type { get; set; }

		public override string ToString()
		{
			return "Notification Name: " + Name + "\nBody: " + (Body == null ? "null" : Body.ToString()) + "\nType: " + (Type ?? "null");
		}
	}
}
