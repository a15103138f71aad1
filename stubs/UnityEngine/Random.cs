// Stand-in for Unity's Random, not the real engine: seedable; int ranges exclude max, float ranges include it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rnd = new System.Random(1);

        public static int seed { set { rnd = new System.Random(value); } }

        public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)(rnd.NextDouble() * (max - min)); }
    }
}
