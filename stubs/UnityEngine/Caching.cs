// Engine stand-in: the cache of downloaded bundles; it is ready at once.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }
    }
}
