// Stand-in for Unity's AnimationCurve: keys evaluated by Hermite interpolation with the keys' tangents, clamped outside the key range.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        internal AnimationCurve()
        {
            m_Keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // Unity hands out and takes in copies, kept sorted by time.
        internal Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                Keyframe[] copy = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                int[] order = new int[copy.Length];
                float[] times = new float[copy.Length];
                for (int i = 0; i < copy.Length; i++) { order[i] = i; times[i] = copy[i].time; }
                Array.Sort(times, order); // keys are few; equal times keep no particular order, as in Unity
                Keyframe[] sorted = new Keyframe[copy.Length];
                for (int i = 0; i < copy.Length; i++) sorted[i] = copy[order[i]];
                m_Keys = sorted;
            }
        }

        internal int length { get { return m_Keys.Length; } }

        /// <summary>
        /// Values outside the key range always hold the end key's value here, since this stub has
        /// no wrap modes, whereas Unity's preWrapMode and postWrapMode can also loop or ping-pong
        /// the curve.
        /// </summary>
        public float Evaluate(float time)
        {
            Keyframe[] k = m_Keys;
            if (k == null || k.Length == 0) return 0f;
            if (k.Length == 1) return k[0].value;
            if (time <= k[0].time) return k[0].value;
            int last = k.Length - 1;
            if (time >= k[last].time) return k[last].value;

            // last key whose time is <= time
            int lo = 0, hi = last;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (k[mid].time <= time) lo = mid; else hi = mid;
            }
            return HermiteInterpolate(time, k[lo], k[lo + 1]);
        }

        /// <summary>
        /// Key weights are never read, so weighted keys evaluate as plain Hermite segments here,
        /// unlike Unity, which bends such segments by their weights.
        /// </summary>
        static float HermiteInterpolate(float curveT, Keyframe lhs, Keyframe rhs)
        {
            float dx = rhs.time - lhs.time;
            if (dx == 0f) return lhs.value;
            float m1 = lhs.outTangent, m2 = rhs.inTangent;
            if (float.IsInfinity(m1) || float.IsNaN(m1) || float.IsInfinity(m2) || float.IsNaN(m2))
                return lhs.value; // stepped key
            float t = (curveT - lhs.time) / dx;
            m1 *= dx;
            m2 *= dx;
            float t2 = t * t;
            float t3 = t2 * t;
            float a = 2f * t3 - 3f * t2 + 1f;
            float b = t3 - 2f * t2 + t;
            float c = t3 - t2;
            float d = -2f * t3 + 3f * t2;
            return a * lhs.value + b * m1 + c * m2 + d * rhs.value;
        }
    }
}
