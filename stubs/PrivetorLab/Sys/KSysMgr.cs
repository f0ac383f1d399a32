// Stand-in for the maker's native bridge (PrivetorLab.Sys.KSysMgr): native requests are logged; the phone's
// screen unlock is reported to the action handler when the app comes back to the foreground.
using PrivetorLab.Core;
using UnityEngine;

namespace PrivetorLab.Sys
{
	public class KSysMgr
	{
		private static KSysMgr _instance;
		private IActionHandler handler;

		private KSysMgr()
		{
			EngineHost.Paused += paused =>
			{
				if (!paused && handler != null) handler.handleAction("ac_onscreenlock", false, this);
			};
		}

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
