// Stand-in for Unity's Rigidbody: holds isKinematic and useGravity; bodies are not simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        bool m_IsKinematic;
        bool m_UseGravity = true;

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public bool useGravity
        {
            get { return m_UseGravity; }
            set { m_UseGravity = value; }
        }
    }
}
