using System.Collections.Generic;
using UnityEngine;

namespace PrivetorLab.Util
{
	/// <summary>
	/// Saves chosen PlayerPrefs keys (backUp) and writes them back (reStore), e.g. around DeleteAll.
	/// </summary>
	public static class KPlayerPrefs
	{
		private static readonly Dictionary<string, string> saved = new Dictionary<string, string>();

		public static void backUp(string[] keys)
		{
			saved.Clear();
			foreach (string key in keys)
			{
				if (PlayerPrefs.HasKey(key))
				{
					saved[key] = PlayerPrefs.GetString(key);
				}
			}
		}

		public static void reStore()
		{
			foreach (KeyValuePair<string, string> p in saved)
			{
				PlayerPrefs.SetString(p.Key, p.Value);
			}
			PlayerPrefs.Save();
		}
	}
}
