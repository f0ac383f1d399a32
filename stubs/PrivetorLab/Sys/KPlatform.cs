// Stand-in for the maker's device query (PrivetorLab.Sys.KPlatform): the device's id from the engine's SystemInfo.
using UnityEngine;

namespace PrivetorLab.Sys
{
	public static class KPlatform
	{
		public static DeviceInfo getDeviceInfo()
		{
			return new DeviceInfo { mobileId = SystemInfo.deviceUniqueIdentifier };
		}
	}
}
