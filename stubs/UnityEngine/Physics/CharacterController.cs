// Stand-in for Unity's CharacterController: an upright capsule; Move shifts the transform and reports the solid colliders it then touches (no sliding or depenetration).
using System.Linq;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        Vector3 localCenter;
        float capsuleRadius = 0.5f;
        float capsuleHeight = 2f;

        public Vector3 center { get { return localCenter; } set { localCenter = value; } }

        public float radius { get { return capsuleRadius; } set { capsuleRadius = value; } }

        public float height { get { return capsuleHeight; } set { capsuleHeight = value; } }

        internal override Bounds WorldBounds()
        {
            var s = transform.lossyScale;
            float r = Abs(capsuleRadius) * MaxAbs(s.x, s.z);
            float half = Abs(capsuleHeight) * Abs(s.y) * 0.5f - r;
            if (half < 0f) half = 0f;
            return CapsuleBounds(transform.TransformPoint(localCenter), Vector3.up, half, r);
        }

        public void Move(Vector3 motion)
        {
            if (!Live)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return;
            }
            transform.position = transform.position + motion;
            float length = motion.magnitude;
            var direction = length > 0f ? motion * (1f / length) : Vector3.zero;
            var shape = WorldShape();
            var mine = shape.box;
            var hits = FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c != this && c.Live && !c.isTrigger && c.gameObject != gameObject && Overlap(shape, c.WorldShape()))
                .ToList();
            foreach (var other in hits)
            {
                var point = other.WorldBounds().ClosestPoint(mine.center);
                var normal = mine.center - point;
                if (normal.sqrMagnitude > 1e-12f) normal = normal.normalized;
                else normal = length > 0f ? -direction : Vector3.up;
                if (!IsAlive || !gameObject.IsAlive) return;
                gameObject.SendMessageInternal("OnControllerColliderHit", new ControllerColliderHit(this, other, point, normal, direction, length));
            }
        }
    }
}
