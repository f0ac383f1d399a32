using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// Loads the home screen's information (the player comes with the reply) and tells "loadInfoOk".
/// </summary>
public class HomeProxy : Proxy
{
	public new const string NAME = "HomeProxy";

	public HomeProxy()
		: base(NAME)
	{
	}

	public void loadInfo()
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("action", "HomeService.loadInfo");
		DServerConnection.instance.Post<BaseVO>(ApplicationProxy.GATEWAY, fields, delegate(BaseVO vo)
		{
			if (vo.success)
			{
				SendNotification("loadInfoOk", vo);
			}
		});
	}
}
