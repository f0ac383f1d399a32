// Stand-in for the AdX tracking SDK front (PrivetorLab.Adx.ADX): each event is logged.
using UnityEngine;

namespace PrivetorLab.Adx
{
	public static class ADX
	{
		public static void reportAppOpen()
		{
			Debug.Log("ADX: reportAppOpen");
		}

		public static void SendAdXEvent(string name, string value, string currency)
		{
			Debug.Log("ADX: " + name + " " + value + " " + currency);
		}
	}
}
