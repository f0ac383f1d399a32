/*
 * Both requests post a form with an action field to the gateway and pass the reply on as the
 * notification body. The reply is forwarded whether or not vo.success is set.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// The player's guild: getGuild loads it ("getGuildOk"); memberPK fights a guild member
/// ("memberPKOk").
/// </summary>
public class GuildProxy : Proxy
{
	public new const string NAME = "GuildProxy";

	public GuildProxy()
		: base(NAME)
	{
	}

	public void getGuild()
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("action", "GuildService.getGuild");
		DServerConnection.instance.Post<BaseVO>(ApplicationProxy.GATEWAY, fields, delegate(BaseVO vo)
		{
			SendNotification("getGuildOk", vo);
		});
	}

	public void memberPK(string uid)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		fields.Add("action", "GuildService.memberPK");
		// The uid is sent exactly as the caller gives it, with no check or conversion.
		fields.Add("uid", uid);
		DServerConnection.instance.Post<BaseVO>(ApplicationProxy.GATEWAY, fields, delegate(BaseVO vo)
		{
			SendNotification("memberPKOk", vo);
		});
	}
}
