/*
 * Wraps three PlayerPrefs keys as properties of a PureMVC proxy registered under NAME. Each get
 * reads the stored value, falling back to 0 or an empty string for a key never set, and each set
 * replaces it.
 */
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The client's own settings kept in PlayerPrefs.
/// </summary>
public class PlayerPrefsProxy : Proxy
{
	public new const string NAME = "PlayerPrefsProxy";

	public PlayerPrefsProxy()
		: base(NAME)
	{
	}

	public int FTEStatus
	{
		get { return PlayerPrefs.GetInt("FTEStatus", 0); }
		set { PlayerPrefs.SetInt("FTEStatus", value); }
	}

	public string Naid
	{
		get { return PlayerPrefs.GetString("Naid", string.Empty); }
		set { PlayerPrefs.SetString("Naid", value); }
	}

	public string GAId
	{
		get { return PlayerPrefs.GetString("GAId", string.Empty); }
		set { PlayerPrefs.SetString("GAId", value); }
	}
}
