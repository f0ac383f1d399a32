namespace PrivetorLab.Core
{
	/// <summary>
	/// Receives named actions from views and from the native side.
	/// </summary>
	public interface IActionHandler
	{
		void handleAction(string type, object data, object sender);
	}
}
