// Stand-in for Unity's Collider: enabled, isTrigger and the world bounds (an axis-aligned box from the shape and its transform).
namespace UnityEngine
{
    public class Collider : Component
    {
        bool isEnabled = true;
        bool trigger;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        public bool isTrigger { get { return trigger; } set { trigger = value; } }

        /// <summary>
        /// Unity gives empty bounds for a disabled collider or an inactive object; this stub
        /// computes them regardless.
        /// </summary>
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

        // The world shape used for overlap tests: the bounds, and for a sphere its real center and radius.
        internal struct Shape
        {
            internal Bounds box;
            internal bool sphere;
            internal Vector3 center;
            internal float radius;
        }

        internal Shape WorldShape()
        {
            var s = new Shape { box = WorldBounds() };
            s.sphere = WorldSphere(out s.center, out s.radius);
            return s;
        }

        internal static bool Overlap(Shape a, Shape b)
        {
            if (a.sphere && b.sphere) return (a.center - b.center).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius);
            if (a.sphere) return b.box.SqrDistance(a.center) <= a.radius * a.radius;
            if (b.sphere) return a.box.SqrDistance(b.center) <= b.radius * b.radius;
            return a.box.Intersects(b.box);
        }
    }
}
