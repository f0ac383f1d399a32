// Engine stand-in: random numbers; an int range excludes its maximum, a float range includes it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int seed
        {
            set { rng = new System.Random(value); }
        }

        public static float value
        {
            get { return (float)rng.NextDouble(); }
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)rng.NextDouble() * (max - min);
        }
    }
}
