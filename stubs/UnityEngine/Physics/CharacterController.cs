// Stand-in for Unity's CharacterController: an upright capsule; Move shifts the transform and reports the solid colliders it then touches (no sliding or depenetration).
using System.Linq;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        // Unity's default controller shape (centre at the origin, radius 0.5, height 2).
        readonly Vector3 localCenter = Vector3.zero;
        readonly float capsuleRadius = 0.5f;
        readonly float capsuleHeight = 2f;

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
            var shape = WorldShape();
            var mine = shape.box;
            var hits = FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c != this && c.Live && !c.isTrigger && c.gameObject != gameObject && Overlap(shape, c.WorldShape()))
                .ToList();
            foreach (var other in hits)
            {
                var point = other.WorldBounds().ClosestPoint(mine.center);
                if (!IsAlive || !gameObject.IsAlive) return;
                gameObject.SendMessageInternal("OnControllerColliderHit", new ControllerColliderHit(other, point));
            }
        }
    }
}
