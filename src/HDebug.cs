using UnityEngine;

/// <summary>
/// The game's log: a format string with its arguments, or any value.
/// </summary>
public static class HDebug
{
	public static void Log(string format, params object[] args)
	{
		Debug.Log(args == null || args.Length == 0 ? format : string.Format(format, args));
	}

	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
