// Stand-in for Unity's Random: Range over one shared System.Random (int max exclusive, float max inclusive).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly object s_Lock = new object();
        static System.Random s_Random = new System.Random();

        public static int Range(int min, int max)
        {
            lock (s_Lock)
            {
                if (min < max) return s_Random.Next(min, max);
                if (min > max) return (int)(min - (long)(s_Random.NextDouble() * ((long)min - max))); // in (max, min]
                return min;
            }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // A float in [0, 1], both ends included.
        internal static float value
        {
            get
            {
                lock (s_Lock) return (float)(s_Random.Next() / (double)(int.MaxValue - 1));
            }
        }

        internal static void InitState(int seed)
        {
            lock (s_Lock) s_Random = new System.Random(seed);
        }

        internal static void ResetState()
        {
            lock (s_Lock) s_Random = new System.Random();
        }
    }
}
