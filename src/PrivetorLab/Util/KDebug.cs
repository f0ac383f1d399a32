using UnityEngine;

namespace PrivetorLab.Util
{
	/// <summary>
	/// The maker's log: format strings with their arguments, once init has run.
	/// </summary>
	public static class KDebug
	{
		public static bool enabled;

		public static void init()
		{
			enabled = true;
		}

		public static void Log(string format, params object[] args)
		{
			if (enabled)
			{
				Debug.Log(args == null || args.Length == 0 ? format : string.Format(format, args));
			}
		}
	}
}
