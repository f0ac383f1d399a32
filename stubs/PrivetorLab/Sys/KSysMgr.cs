// Stand-in for the maker's native bridge (PrivetorLab.Sys.KSysMgr): native requests are logged; no native side answers.
using PrivetorLab.Core;
using UnityEngine;

namespace PrivetorLab.Sys
{
	public class KSysMgr
	{
		private static KSysMgr _instance;
		private IActionHandler handler;

		public static KSysMgr getInstance()
		{
			if (_instance == null)
			{
				_instance = new KSysMgr();
			}
			return _instance;
		}

		public void setAcitionHandler(IActionHandler actionHandler)
		{
			handler = actionHandler;
		}

		public void CallNativeGAID()
		{
			Debug.Log("KSysMgr: CallNativeGAID");
		}
	}
}
