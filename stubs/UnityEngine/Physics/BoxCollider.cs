// Stand-in for Unity's BoxCollider: center and size in local space; bounds enclose the transformed box.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        Vector3 localCenter;
        Vector3 boxSize = Vector3.one;

        public Vector3 center { get { return localCenter; } set { localCenter = value; } }

        public Vector3 size { get { return boxSize; } set { boxSize = value; } }

        /// <summary>
        /// Ignores enabled and activeInHierarchy, whereas Unity gives empty bounds for a disabled
        /// collider or an inactive object.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            var half = boxSize * 0.5f;
            Vector3 min = Vector3.zero, max = Vector3.zero;
            for (int i = 0; i < 8; i++)
            {
                var corner = localCenter + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                var p = transform.TransformPoint(corner);
                if (i == 0) { min = p; max = p; }
                else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
            }
            var b = new Bounds();
            b.SetMinMax(min, max);
            return b;
        }
    }
}
