// Engine stand-in: facts about the device.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            // Always 2048, unlike Unity, which reports the device's real memory.
            get { return 2048; }
        }

        public static string deviceUniqueIdentifier
        {
            get { return System.Environment.MachineName; }
        }

        public static string deviceModel
        {
            get { return "Stand-in"; }
        }

        public static string operatingSystem
        {
            get { return System.Environment.OSVersion.ToString(); }
        }
    }
}
