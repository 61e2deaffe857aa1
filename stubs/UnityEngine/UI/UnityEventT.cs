// Stand-in for Unity's UnityEvent<T0>: the base of one-argument events (the game subclasses it); Invoke calls the listeners in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            if (calls == null) calls = new List<UnityAction<T0>>();
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            if (calls == null) return;
            foreach (var call in calls.ToArray())
                if (call != null) call(arg0);
        }
    }
}
