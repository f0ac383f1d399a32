// Stand-in for the maker's device description (PrivetorLab.Sys.DeviceInfo).
namespace PrivetorLab.Sys
{
	public class DeviceInfo
	{
		public string mobileId;
	}
}
