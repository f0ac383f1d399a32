using System.Collections.Generic;

/// <summary>
/// Reports errors seen on the client (store failures, missing data) to the game server.
/// </summary>
public class ServerProxy
{
	/// <summary>
	/// Without retry, a report that cannot reach the server is dropped rather than offered again.
	/// </summary>
	public static void ReportClientError(string message, string code, bool retry)
	{
		HDebug.Log("client error " + code + ": " + message);
		Dictionary<string, string> strs = new Dictionary<string, string>();
		strs.Add("action", "ServerService.reportClientError");
		strs.Add("code", code);
		strs.Add("message", message);
		if (!retry)
		{
			strs.Add("ignoreRetry", "true");
		}
		DServerConnection.instance.Post<BaseVO>("gateway.php", strs, delegate(BaseVO vo) { }, null);
	}
}
