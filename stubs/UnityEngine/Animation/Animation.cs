// Stand-in for Unity's legacy Animation: named AnimationStates played, cross-faded (switched, no blending) and stopped; time advances each frame and clip events fire by SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        AnimationClip defaultClip;
        AnimationCullingType culling = AnimationCullingType.AlwaysAnimate;
        bool autoPlayDone;

        // The default clip; assigning one also puts it among the states, as the inspector's default clip is.
        public AnimationClip clip
        {
            get { return defaultClip; }
            set
            {
                defaultClip = value;
                if (value != null && !states.Any(s => ReferenceEquals(s.clip, value))) AddClip(value, value.name);
            }
        }

        /// <summary>
        /// cullingType is only stored in this stub and nothing reads it, so BasedOnRenderers never
        /// pauses a state, while Unity stops animating under that mode when the object's renderers
        /// are not visible.
        /// </summary>
        public AnimationCullingType cullingType { get { return culling; } set { culling = value; } }

        public AnimationState this[string name] { get { return Find(name); } }

        public bool isPlaying { get { return states.Any(s => s.playing); } }

        public bool IsPlaying(string name)
        {
            var s = Find(name);
            return s != null && s.playing;
        }

        // A clip with that name already there is replaced.
        public void AddClip(AnimationClip clip, string newName)
        {
            if (ReferenceEquals(clip, null)) throw new ArgumentNullException("clip");
            var state = new AnimationState(clip, newName);
            int i = states.FindIndex(s => s.name == newName);
            if (i >= 0) states[i] = state; else states.Add(state);
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        // Stops the others (all states share layer 0); a state already playing keeps its time.
        public bool Play(string animation, PlayMode mode)
        {
            autoPlayDone = true;
            var state = Find(animation);
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (var s in states)
                if (s != state && s.playing) s.StopAndRewind();
            state.Start();
            return true;
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Stop()
        {
            autoPlayDone = true;
            foreach (var s in states) s.StopAndRewind();
        }

        AnimationState Find(string name)
        {
            for (int i = 0; i < states.Count; i++)
                if (states[i].name == name) return states[i];
            return null;
        }

        internal override void EngineUpdate()
        {
            if (!autoPlayDone)
            {
                autoPlayDone = true;
                if (defaultClip != null)
                {
                    var s = states.FirstOrDefault(x => ReferenceEquals(x.clip, defaultClip));
                    if (s != null) Play(s.name);
                }
            }
            // States started by an event handler during this pass begin next frame.
            foreach (var s in states.Where(x => x.playing).ToList())
                if (s.playing && states.Contains(s)) Step(s, Time.deltaTime * s.speed);
        }

        void Step(AnimationState s, float delta)
        {
            float prev = s.time, now = prev + delta, len = s.length;
            bool inclusive = s.fresh;
            s.fresh = false;
            var mode = s.EffectiveWrapMode;
            s.Advance(now);
            int version = s.version;
            FireEvents(s, prev, now, inclusive, mode, len);
            if (s.version != version || !s.playing) return;
            if (mode == WrapMode.Once && (len <= 0f || now >= len || now < 0f)) s.StopAndRewind();
        }

        // Events whose place on the time line lies in (prev, now] (or [now, prev) playing backwards); Loop and PingPong repeat them every cycle.
        void FireEvents(AnimationState s, float prev, float now, bool inclusive, WrapMode mode, float len)
        {
            var clipEvents = s.clip == null ? null : s.clip.eventList;
            if (clipEvents == null || clipEvents.Count == 0) return;
            if (now == prev && !inclusive) return;
            bool forward = now >= prev;
            float lo = Math.Min(prev, now), hi = Math.Max(prev, now);
            bool repeats = (mode == WrapMode.Loop || mode == WrapMode.PingPong) && len > 0f;
            long firstCycle = repeats ? (long)Math.Floor(lo / len) : 0;
            long lastCycle = repeats ? (long)Math.Floor(hi / len) : 0;
            if (lastCycle - firstCycle > 1000) firstCycle = lastCycle - 1000;
            var due = new List<KeyValuePair<float, AnimationEvent>>();
            for (long k = firstCycle; k <= lastCycle; k++)
                foreach (var e in clipEvents)
                {
                    float at = e.time;
                    if (repeats)
                        at = mode == WrapMode.PingPong && ((k % 2) + 2) % 2 == 1 ? k * len + (len - e.time) : k * len + e.time;
                    bool hit = forward
                        ? (at > prev || (inclusive && at == prev)) && at <= now
                        : (at < prev || (inclusive && at == prev)) && at >= now;
                    if (hit) due.Add(new KeyValuePair<float, AnimationEvent>(at, e));
                }
            if (due.Count == 0) return;
            var ordered = forward ? due.OrderBy(p => p.Key).ToList() : due.OrderByDescending(p => p.Key).ToList();
            int version = s.version;
            foreach (var p in ordered)
            {
                if (!IsAlive || gameObject == null || !s.playing || s.version != version || !states.Contains(s)) return;
                gameObject.SendMessageInternal(p.Value.functionName, null);
            }
        }
    }
}
