// Stand-in for UnityEngine.Random (Unity engine), real math.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>
        /// Seeded sequences follow System.Random, not Unity's generator, so a seed gives different
        /// numbers than in Unity.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        // [0, 1] inclusive, 24-bit resolution like a float.
        public static float value => rng.Next(0, 16777217) / 16777216f;

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
            if (minInclusive == maxExclusive) return minInclusive;
            return (int)(maxExclusive + 1 + rng.NextInt64((long)minInclusive - maxExclusive));
        }
    }
}
