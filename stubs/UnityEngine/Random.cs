// Stand-in for Unity's UnityEngine.Random: the engine's shared random number source.
namespace UnityEngine
{
    public class Random
    {
        private static readonly System.Random rng = new System.Random();

        // A float in [0, 1].
        public static float value
        {
            get { return (float)(rng.Next(0, 0x1000001) / (double)0x1000000); }
        }

        // A float in [min, max].
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // An int in [min, max); min when the range is empty.
        public static int Range(int min, int max)
        {
            return min < max ? rng.Next(min, max) : min;
        }
    }
}
