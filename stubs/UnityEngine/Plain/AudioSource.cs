// Stand-in for Unity's AudioSource: holds its settings and the clips it was asked to play; no sound is made.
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

        public void Play()
        {
            if (!m_Clip) return;
            playedClips.Add(m_Clip);
        }

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!clip) return;
            playedClips.Add(clip);
        }
    }
}
