// Engine stand-in: the screen of a phone held in landscape.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 960; }
        }

        public static int height
        {
            get { return 640; }
        }

        public static float dpi
        {
            get { return 326f; }
        }

        public static bool autorotateToPortrait { get; set; }

        public static int sleepTimeout { get; set; }
    }
}
