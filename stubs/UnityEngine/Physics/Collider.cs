// Stand-in for Unity's Collider: enabled, isTrigger and the world bounds (an axis-aligned box from the shape and its transform).
namespace UnityEngine
{
    public class Collider : Component
    {
        bool isEnabled = true;
        bool trigger;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        public bool isTrigger { get { return trigger; } set { trigger = value; } }

        public Bounds bounds { get { return WorldBounds(); } }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        // The world sphere of a sphere collider (real distance tests); false for other shapes.
        internal virtual bool WorldSphere(out Vector3 center, out float radius)
        {
            center = Vector3.zero;
            radius = 0f;
            return false;
        }

        // Whether the collider takes part in physics now: alive, enabled, its object active.
        internal bool Live
        {
            get { return IsAlive && isEnabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        internal static float Abs(float f) { return f < 0f ? -f : f; }

        internal static float MaxAbs(float a, float b) { a = Abs(a); b = Abs(b); return a > b ? a : b; }

        // World bounds of a capsule: its two end spheres (axis a world direction) of world radius r.
        internal static Bounds CapsuleBounds(Vector3 center, Vector3 axis, float halfSegment, float r)
        {
            Vector3 p1 = center + axis * halfSegment, p2 = center - axis * halfSegment;
            var ext = new Vector3(r, r, r);
            var b = new Bounds();
            b.SetMinMax(Vector3.Min(p1, p2) - ext, Vector3.Max(p1, p2) + ext);
            return b;
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca, cb;
            float ra, rb;
            bool sa = a.WorldSphere(out ca, out ra), sb = b.WorldSphere(out cb, out rb);
            if (sa && sb) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
            if (sa) return b.WorldBounds().SqrDistance(ca) <= ra * ra;
            if (sb) return a.WorldBounds().SqrDistance(cb) <= rb * rb;
            return a.WorldBounds().Intersects(b.WorldBounds());
        }
    }
}
