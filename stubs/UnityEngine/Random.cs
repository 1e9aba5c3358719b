// Stand-in for the Unity engine (not available here): random numbers, seedable by the host.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float a, float b)
        {
            return a + (b - a) * (float)random.NextDouble();
        }
    }
}
