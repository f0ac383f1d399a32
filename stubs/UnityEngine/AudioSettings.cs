// Engine stand-in: the audio clock.
namespace UnityEngine
{
    public static class AudioSettings
    {
        public static double dspTime
        {
            get { return Time.realtimeSinceStartup; }
        }
    }
}
