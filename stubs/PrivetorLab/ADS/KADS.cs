// Stand-in for the maker's ads and analytics SDK front (PrivetorLab.ADS.KADS): each call is logged.
using UnityEngine;

namespace PrivetorLab.ADS
{
	public static class KADS
	{
		public static void StartNewRelic()
		{
			Debug.Log("KADS: StartNewRelic");
		}

		public static void InitMAT(bool isNewInstall)
		{
			Debug.Log("KADS: InitMAT " + isNewInstall);
		}

		public static void InitFacebook()
		{
			Debug.Log("KADS: InitFacebook");
		}

		public static void OpenAppRating(bool inApp)
		{
			Debug.Log("KADS: OpenAppRating " + inApp);
		}
	}
}
