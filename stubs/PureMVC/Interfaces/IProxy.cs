// PureMVC stand-in: a named holder of data, registered with the model.
namespace PureMVC.Interfaces
{
	public interface IProxy
	{
		string ProxyName { get; }
		object Data { get; set; }
		void OnRegister();
		void OnRemove();
	}
}
