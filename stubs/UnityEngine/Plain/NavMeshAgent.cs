// Stand-in for Unity's NavMeshAgent: walks its transform straight to the destination at its speed, turning toward the way it walks; there is no navmesh.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        float m_Speed = 3.5f;
        float m_AngularSpeed = 120f;
        float m_Radius = 0.5f;
        float m_Height = 2f;
        Vector3 m_Destination;
        bool m_HasDestination;

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public float angularSpeed
        {
            get { return m_AngularSpeed; }
            set { m_AngularSpeed = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public Vector3 destination
        {
            get { return m_HasDestination ? m_Destination : transform.position; }
            set { m_Destination = value; m_HasDestination = true; }
        }

        internal override void EngineUpdate()
        {
            if (!m_HasDestination) return;
            var t = transform;
            var position = t.position;
            var toTarget = m_Destination - position;
            float distance = toTarget.magnitude;
            if (distance <= 0f) return;
            // The agent moves at full speed from the first frame and stops exactly on the
            // destination, whereas Unity's agent speeds up by its acceleration and brakes near the
            // stopping distance.
            float step = m_Speed * Time.deltaTime;
            t.position = step >= distance ? m_Destination : position + toTarget * (step / distance);

            var flat = new Vector3(toTarget.x, 0f, toTarget.z);
            if (flat.sqrMagnitude > 1e-8f)
            {
                var rotation = t.rotation;
                var facing = Quaternion.LookRotation(flat);
                float angle = Quaternion.Angle(rotation, facing);
                float turn = m_AngularSpeed * Time.deltaTime;
                t.rotation = angle <= turn ? facing : Quaternion.Slerp(rotation, facing, turn / angle);
            }
        }
    }
}
