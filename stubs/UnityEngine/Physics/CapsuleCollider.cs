// Stand-in for Unity's CapsuleCollider: center, radius, height and axis direction (0 X, 1 Y, 2 Z) following the transform.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        Vector3 localCenter;
        float capsuleRadius = 0.5f;
        float capsuleHeight = 2f;
        int axis = 1;

        public Vector3 center { get { return localCenter; } set { localCenter = value; } }

        public float radius { get { return capsuleRadius; } set { capsuleRadius = value; } }

        public float height { get { return capsuleHeight; } set { capsuleHeight = value; } }

        public int direction { get { return axis; } set { axis = value; } }

        /// <summary>
        /// Computed straight from the transform, ignoring enabled and activeInHierarchy, whereas
        /// Unity's bounds are empty for a disabled collider or an inactive object.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            var s = transform.lossyScale;
            float along, across;
            Vector3 local;
            switch (axis)
            {
                case 0: along = Abs(s.x); across = MaxAbs(s.y, s.z); local = Vector3.right; break;
                case 2: along = Abs(s.z); across = MaxAbs(s.x, s.y); local = Vector3.forward; break;
                default: along = Abs(s.y); across = MaxAbs(s.x, s.z); local = Vector3.up; break;
            }
            float r = Abs(capsuleRadius) * across;
            float half = Abs(capsuleHeight) * along * 0.5f - r;
            if (half < 0f) half = 0f;
            return CapsuleBounds(transform.TransformPoint(localCenter), transform.rotation * local, half, r);
        }
    }
}
