using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The string tables: the server's (loaded with the game data) and the client's own
/// (Resources/Strings/local), which getString falls back on for texts shown before the server's
/// arrive. "{0}", "{1}"... in a text take the arguments in order; a missing key shows the key.
/// While bUpdateKeyList is set, the keys read are collected for the server.
/// </summary>
public static class DataStr
{
	public const float STR_KEY_TIME = 60f;

	public static bool bUpdateKeyList = false;

	private static Dictionary<string, string> strings = new Dictionary<string, string>();
	private static Dictionary<string, string> localStrings;
	private static List<string> currentKeys = new List<string>();
	private static float keyListStart;

	public static void SetStrings(Dictionary<string, object> context)
	{
		strings = new Dictionary<string, string>();
		if (context != null)
		{
			foreach (KeyValuePair<string, object> p in context)
			{
				strings[p.Key] = p.Value == null ? string.Empty : p.Value.ToString();
			}
		}
	}

	public static string getString(string key, params object[] args)
	{
		if (bUpdateKeyList && !currentKeys.Contains(key))
		{
			currentKeys.Add(key);
		}
		string text;
		if (key == null || !strings.TryGetValue(key, out text))
		{
			return key == null ? key : getLocalString(key, args);
		}
		return Fill(text, args);
	}

	public static string getLocalString(string key, params object[] args)
	{
		if (localStrings == null)
		{
			TextAsset asset = Resources.Load("Strings/local", typeof(TextAsset)) as TextAsset;
			localStrings = asset != null ? JsonReader.Deserialize<Dictionary<string, string>>(asset.text) : new Dictionary<string, string>();
		}
		string text;
		if (localStrings.TryGetValue(key, out text) || strings.TryGetValue(key, out text))
		{
			return Fill(text, args);
		}
		return key;
	}

	private static string Fill(string text, object[] args)
	{
		if (args != null)
		{
			for (int i = 0; i < args.Length; i++)
			{
				text = text.Replace("{" + i + "}", args[i] == null ? string.Empty : args[i].ToString());
			}
		}
		return text;
	}

	public static float GetStrKeyTick()
	{
		return Time.realtimeSinceStartup - keyListStart;
	}

	public static float GetStrKeyTime()
	{
		return STR_KEY_TIME;
	}

	public static List<string> GetStrKeyCurrentList()
	{
		return currentKeys;
	}

	public static void ResetCurrentStrKeyList()
	{
		currentKeys = new List<string>();
		keyListStart = Time.realtimeSinceStartup;
	}
}
