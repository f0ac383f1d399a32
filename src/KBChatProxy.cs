using System.Collections.Generic;
using PureMVC.Patterns;

/// <summary>
/// The chat: its connection and the messages received, kept until ClearCache.
/// </summary>
public class KBChatProxy : Proxy
{
	public new const string NAME = "kbChatProxy";

	public bool connected;
	public List<string> messages = new List<string>();

	public KBChatProxy()
		: base(NAME)
	{
	}

	public override void OnRegister()
	{
		connected = true;
	}

	public void closeConnect()
	{
		connected = false;
	}

	public void ClearCache()
	{
		messages.Clear();
	}
}
