// Stand-in for Unity's AudioSource: holds its settings and play state (a clip plays for its length, scaled by pitch, in real time); no sound is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f;
        float m_Pitch = 1f;
        bool m_Mute;
        float m_MaxDistance = 500f;
        AudioRolloffMode m_RolloffMode = AudioRolloffMode.Logarithmic;

        bool m_Playing;
        float m_Time;
        // Seconds of clip left for each PlayOneShot still sounding.
        List<float> m_OneShots = new List<float>();
        // Every clip started on this source, in order (Play and PlayOneShot): what the game asked to hear.
        internal List<AudioClip> playedClips = new List<AudioClip>();

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public float maxDistance
        {
            get { return m_MaxDistance; }
            set { m_MaxDistance = value; }
        }

        public AudioRolloffMode rolloffMode
        {
            get { return m_RolloffMode; }
            set { m_RolloffMode = value; }
        }

        public bool isPlaying
        {
            get { return m_Playing || m_OneShots.Count > 0; }
        }

        public void Play()
        {
            if (!m_Clip) return;
            m_Playing = true;
            m_Time = 0f;
            playedClips.Add(m_Clip);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
            m_OneShots.Clear();
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!clip) return;
            m_OneShots.Add(clip.length);
            playedClips.Add(clip);
        }

        // Audio plays in real time: Time.timeScale does not slow it, pitch does.
        internal override void EngineUpdate()
        {
            float step = Time.unscaledDeltaTime * Math.Abs(m_Pitch);
            if (m_Playing)
            {
                m_Time += step;
                if (!m_Clip || m_Time >= m_Clip.length)
                {
                    m_Playing = false;
                    m_Time = 0f;
                }
            }
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= step;
                if (m_OneShots[i] <= 0f) m_OneShots.RemoveAt(i);
            }
        }
    }
}
