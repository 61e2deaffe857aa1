// Stand-in for Unity's UnityEvent: a list of listeners that Invoke calls in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public UnityEvent() { }

        public void AddListener(UnityAction call)
        {
            if (calls == null) calls = new List<UnityAction>();
            calls.Add(call);
        }

        // Listeners added while the event runs are called from the next Invoke on, as in Unity.
        public void Invoke()
        {
            if (calls == null) return;
            foreach (var call in calls.ToArray())
                if (call != null) call();
        }
    }
}
