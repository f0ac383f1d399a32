// PureMVC stand-in: a named holder of data, found through the facade by its name.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Proxy : Notifier, IProxy
	{
		public const string NAME = "Proxy";

		public Proxy(string proxyName = null, object data = null)
		{
			ProxyName = proxyName ?? NAME;
			Data = data;
		}

		public string ProxyName { get; protected set; }
		public object Data { get; set; }

		public virtual void OnRegister()
		{
		}

		public virtual void OnRemove()
		{
		}
	}
}
