// Stand-in for Unity's ParticleSystem: play state and system time (a non-looping system of `duration` seconds); no particles are made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float m_Duration = 5f;
        float m_Time;
        bool m_Playing;
        bool m_Paused;

        public float duration
        {
            get { return m_Duration; }
        }

        public float time
        {
            get { return m_Time; }
            set { m_Time = Mathf.Clamp(value, 0f, m_Duration); }
        }

        public void Play()
        {
            if (m_Playing) return;
            if (!m_Paused) m_Time = 0f;
            m_Playing = true;
            m_Paused = false;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        // Restarts the system, fast-forwards it by t seconds and leaves it paused, as Unity does.
        public void Simulate(float t)
        {
            m_Time = Mathf.Clamp(t, 0f, m_Duration);
            m_Playing = false;
            m_Paused = true;
        }

        internal override void EngineUpdate()
        {
            if (!m_Playing) return;
            m_Time += Time.deltaTime;
            if (m_Time >= m_Duration)
            {
                m_Time = m_Duration;
                m_Playing = false;
            }
        }
    }
}
