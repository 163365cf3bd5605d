// Plain stand-in for the game engine's type of the same name (no rendering, own code).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static int seed { set { rng = new System.Random(value); } }

        /// <summary>0..1, both ends included.</summary>
        public static float value => (float)(rng.Next(0, 0x1000001) / (double)0x1000000);

        /// <summary>min..max-1; min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }
}
