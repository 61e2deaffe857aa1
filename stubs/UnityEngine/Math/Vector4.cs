// Stand-in for Unity's Vector4: a 4-component vector value, implicitly made from a Vector3 (w = 0).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }

        /// <summary>
        /// This stub has no == operator, unlike Unity's approximate one.
        /// </summary>
        public override bool Equals(object other)
        {
            if (!(other is Vector4)) return false;
            Vector4 o = (Vector4)other;
            return x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z) && w.Equals(o.w);
        }

        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

        public override string ToString()
        {
            return "(" + Mathf.Fmt(x, 1) + ", " + Mathf.Fmt(y, 1) + ", " + Mathf.Fmt(z, 1) + ", " + Mathf.Fmt(w, 1) + ")";
        }
    }
}
