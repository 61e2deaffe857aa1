// Stand-in for Unity's AnimationClip: a named clip of a set length and wrap mode holding its events sorted by time (no curves).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        // Copies of the clip's events, as Unity gives them.
        public AnimationEvent[] events { get { return eventList.ConvertAll(e => e.Copy()).ToArray(); } }

        /// <summary>
        /// Internal in this stub; Unity exposes length publicly.
        /// </summary>
        internal float length { get; set; }

        internal WrapMode wrapMode { get; set; }

        // Unity keeps a copy of the event; events stay in time order (equal times in the order added).
        public void AddEvent(AnimationEvent evt)
        {
            if (evt == null) return;
            var copy = evt.Copy();
            int i = eventList.Count;
            while (i > 0 && eventList[i - 1].time > copy.time) i--;
            eventList.Insert(i, copy);
        }
    }
}
