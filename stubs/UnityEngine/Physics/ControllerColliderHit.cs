// Stand-in for Unity's ControllerColliderHit: what a CharacterController ran into during Move.
namespace UnityEngine
{
    public class ControllerColliderHit
    {
        internal ControllerColliderHit(CharacterController controller, Collider collider, Vector3 point, Vector3 normal, Vector3 moveDirection, float moveLength)
        {
            this.controller = controller;
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.moveDirection = moveDirection;
            this.moveLength = moveLength;
        }

        public CharacterController controller { get; private set; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Vector3 point { get; private set; }
        public Vector3 normal { get; private set; }
        public Vector3 moveDirection { get; private set; }
        public float moveLength { get; private set; }
    }
}
