using UnityEngine;

/// <summary>
/// Plays the game's music and sound events by name (old names are translated first). The music
/// playing is kept in lastBG so that it can be paused, resumed and restarted.
/// </summary>
public static class SoundHelper
{
	public const string DEFAULT_BG = "MUS/Home/Camelot";

	public static string lastBG;
	private static bool muted;
	private static bool bgPaused;

	public static void PlayBG(string name, bool loop = true, int category = SoundCategory.DEFAULT)
	{
		name = AudioEventTranslate.Translate(name);
		if (name == lastBG && !bgPaused)
		{
			return;
		}
		StopBG();
		lastBG = name;
		bgPaused = false;
		Post("play music " + name + (loop ? " (loop)" : string.Empty));
	}

	public static void PlayDefaultBG()
	{
		PlayBG(DEFAULT_BG);
	}

	public static void StopBG()
	{
		if (lastBG != null)
		{
			Post("stop music " + lastBG);
		}
		lastBG = null;
	}

	public static void PauseBG()
	{
		if (lastBG != null)
		{
			bgPaused = true;
			Post("pause music " + lastBG);
		}
	}

	public static void ContineBG()
	{
		if (lastBG != null && bgPaused)
		{
			bgPaused = false;
			Post("resume music " + lastBG);
		}
	}

	public static void PlaySFX(string name, int category = SoundCategory.DEFAULT)
	{
		Post("play sound " + AudioEventTranslate.Translate(name) + " category " + category);
	}

	public static void StopSFX(string name)
	{
		Post("stop sound " + AudioEventTranslate.Translate(name));
	}

	public static void Mute(bool mute)
	{
		muted = mute;
		Debug.Log("Audio: " + (mute ? "mute" : "unmute"));
	}

	private static void Post(string message)
	{
		if (!muted)
		{
			Debug.Log("Audio: " + message);
		}
	}
}
