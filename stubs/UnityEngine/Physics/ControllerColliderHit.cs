// Stand-in for Unity's ControllerColliderHit: what a CharacterController ran into during Move.
namespace UnityEngine
{
    public class ControllerColliderHit
    {
        internal ControllerColliderHit(Collider collider, Vector3 point)
        {
            this.collider = collider;
            this.point = point;
        }

        internal Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Vector3 point { get; private set; }
    }
}
