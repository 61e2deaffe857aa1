// Stand-in for Unity's legacy AnimationState: one clip's play state (time, speed, wrap mode) inside an Animation.
namespace UnityEngine
{
    /// <summary>
    /// Lacks Unity's weight, layer, enabled and blendMode.
    /// </summary>
    public sealed class AnimationState
    {
        internal AnimationClip clip;
        internal string name;
        internal bool playing;
        internal bool fresh;    // events exactly at the current time fire on the next step (set when play starts)
        internal int version;   // changes whenever time or play state is set from outside the time step
        float stateTime;
        float stateSpeed = 1f;
        WrapMode stateWrapMode;

        AnimationState() { }

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            stateWrapMode = clip.wrapMode;
        }

        public float time
        {
            get { return stateTime; }
            set { stateTime = value; version++; }
        }

        public float normalizedTime
        {
            get { float len = length; return len > 0f ? stateTime / len : 0f; }
            set { time = value * length; }
        }

        public float speed { get { return stateSpeed; } set { stateSpeed = value; } }

        public WrapMode wrapMode { get { return stateWrapMode; } set { stateWrapMode = value; } }

        public float length { get { return clip != null ? clip.length : 0f; } }

        // Default means the clip's wrap mode, and a Default clip plays Once.
        internal WrapMode EffectiveWrapMode
        {
            get
            {
                var mode = stateWrapMode;
                if (mode == WrapMode.Default && clip != null) mode = clip.wrapMode;
                return mode == WrapMode.Default ? WrapMode.Once : mode;
            }
        }

        internal void Start()
        {
            if (playing) return;
            playing = true;
            fresh = true;
            version++;
        }

        internal void StopAndRewind()
        {
            playing = false;
            fresh = false;
            stateTime = 0f;
            version++;
        }

        // The time step itself (no version change, so a script's own set during events is seen).
        internal void Advance(float newTime) { stateTime = newTime; }
    }
}
