// Stand-in for Unity's SphereCollider: center and radius, scaled by the transform's largest scale.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        Vector3 localCenter;
        float sphereRadius = 0.5f;

        public Vector3 center { get { return localCenter; } set { localCenter = value; } }

        public float radius { get { return sphereRadius; } set { sphereRadius = value; } }

        internal override bool WorldSphere(out Vector3 c, out float r)
        {
            var s = transform.lossyScale;
            c = transform.TransformPoint(localCenter);
            r = Abs(sphereRadius) * MaxAbs(MaxAbs(s.x, s.y), s.z);
            return true;
        }

        internal override Bounds WorldBounds()
        {
            Vector3 c;
            float r;
            WorldSphere(out c, out r);
            return new Bounds(c, new Vector3(r * 2f, r * 2f, r * 2f));
        }
    }
}
