// Stand-in for Unity's AnimationClip: a named clip of a set length and wrap mode holding its events sorted by time (no curves).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        internal float length { get; set; }

        internal WrapMode wrapMode { get; set; }

        // Unity keeps a copy of the event; events stay in time order (equal times in the order added).
        public void AddEvent(AnimationEvent evt)
        {
            if (evt == null) return;
            var copy = evt.Copy();
            int i = events.Count;
            while (i > 0 && events[i - 1].time > copy.time) i--;
            events.Insert(i, copy);
        }
    }
}
