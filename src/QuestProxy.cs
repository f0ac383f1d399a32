using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// The quest maps: GetMaps loads them and tells "getMapsOk".
/// </summary>
public class QuestProxy : Proxy
{
	public new const string NAME = "QuestProxy";

	public QuestProxy()
		: base(NAME)
	{
	}

	public void GetMaps()
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("action", "QuestService.getMaps");
		DServerConnection.instance.Post<BaseVO>(ApplicationProxy.GATEWAY, fields, delegate(BaseVO vo)
		{
			SendNotification("getMapsOk", vo);
		});
	}
}
