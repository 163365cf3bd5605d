// Plain stand-in for the game engine's type of the same name (no rendering, own code).
namespace UnityEngine
{
    public static class Random
    {
        private static int currentSeed = System.Environment.TickCount;
        private static System.Random rng = new System.Random(currentSeed);

        public static int seed
        {
            get { return currentSeed; }
            set { InitState(value); }
        }

        public static void InitState(int newSeed) { currentSeed = newSeed; rng = new System.Random(newSeed); }

        /// <summary>0..1, both ends included.</summary>
        public static float value => (float)(rng.Next(0, 0x1000001) / (double)0x1000000);

        /// <summary>min..max, both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>min..max-1; min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }
}
