using UnityEngine;

/// <summary>
/// A row of the guild's event log.
/// </summary>
public class GuildEventItem : MonoBehaviour
{
	/// <summary>
	/// The string key of a guild member type's title, e.g. "2" gives "guild.memberType.2".
	/// </summary>
	public static string GetTitleByType(string type)
	{
		return "guild.memberType." + type;
	}
}
