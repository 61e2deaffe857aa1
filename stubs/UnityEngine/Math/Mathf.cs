// Stand-in for Unity's Mathf: float math helpers with Unity's semantics (Lerp clamps, Round is banker's rounding).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Mathf
    {
        /// <summary>
        /// PI, Rad2Deg and Epsilon are internal here, as are Repeat, Floor, Sin, Sqrt, Acos, Atan2,
        /// Min, the int Max, Sign, MoveTowards and Approximately. All of them are public in Unity's
        /// Mathf. Unity members such as InverseLerp, SmoothStep and Log are absent.
        /// </summary>
        internal const float PI = (float)Math.PI;
        public const float Deg2Rad = PI * 2f / 360f;
        internal const float Rad2Deg = 1f / Deg2Rad;
        internal static readonly float Epsilon = float.Epsilon;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Max(float a, float b) { return a > b ? a : b; }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }

        public static int Clamp(int value, int min, int max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }

        public static float Clamp01(float value)
        {
            if (value < 0f) return 0f;
            if (value > 1f) return 1f;
            return value;
        }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float PingPong(float t, float length)
        {
            t = Repeat(t, length * 2f);
            return length - Abs(t - length);
        }

        internal static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
        internal static float Floor(float f) { return (float)Math.Floor(f); }
        internal static float Sin(float f) { return (float)Math.Sin(f); }
        internal static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        internal static float Acos(float f) { return (float)Math.Acos(f); }
        internal static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        internal static float Min(float a, float b) { return a < b ? a : b; }
        internal static int Min(int a, int b) { return a < b ? a : b; }
        internal static int Max(int a, int b) { return a > b ? a : b; }
        internal static float Sign(float f) { return f >= 0f ? 1f : -1f; }
        internal static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Abs(target - current) <= maxDelta) return target;
            return current + Sign(target - current) * maxDelta;
        }

        // Formats a float as Unity's Mono runtime does ("F<decimals>"): 7 significant digits, then half away from zero.
        internal static string Fmt(float f, int decimals)
        {
            if (float.IsNaN(f) || float.IsInfinity(f) || Math.Abs(f) > 7.9e27f)
                return f.ToString("F" + decimals, CultureInfo.InvariantCulture);
            decimal d = decimal.Parse(f.ToString("E6", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
            return Math.Round(d, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        internal static bool Approximately(float a, float b)
        {
            return Abs(b - a) < Max(0.000001f * Max(Abs(a), Abs(b)), Epsilon * 8f);
        }
    }
}
