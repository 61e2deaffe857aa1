// Stand-in for Unity's trigger pass: each frame, overlapping live colliders of which one is a trigger send OnTriggerEnter / Stay / Exit to both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class PhysicsWorld
    {
        struct Pair
        {
            internal readonly Collider a, b;

            internal Pair(Collider x, Collider y)
            {
                if (x.GetInstanceID() <= y.GetInstanceID()) { a = x; b = y; } else { a = y; b = x; }
            }

            public override bool Equals(object other)
            {
                if (!(other is Pair)) return false;
                var p = (Pair)other;
                return ReferenceEquals(a, p.a) && ReferenceEquals(b, p.b);
            }

            public override int GetHashCode() { return a.GetInstanceID() * 397 ^ b.GetInstanceID(); }
        }

        static HashSet<Pair> overlapping = new HashSet<Pair>();

        internal static void ResetState() { overlapping = new HashSet<Pair>(); }

        internal static void Step()
        {
            var live = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.Live).ToList();
            var shapes = live.Select(c => c.WorldShape()).ToList();
            var now = new HashSet<Pair>();
            var order = new List<Pair>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider x = live[i], y = live[j];
                    // A pair needs only one trigger here; Unity also needs a Rigidbody or
                    // CharacterController on one of the two colliders before it sends any trigger
                    // message.
                    if (!x.isTrigger && !y.isTrigger) continue;
                    if (x.gameObject == y.gameObject) continue;
                    if (!Collider.Overlap(shapes[i], shapes[j])) continue;
                    var p = new Pair(x, y);
                    if (now.Add(p)) order.Add(p);
                }
            var liveSet = new HashSet<Collider>(live);
            // Pairs that stopped overlapping while both stay live get Exit; a destroyed or disabled one just drops out.
            var ended = overlapping.Where(p => !now.Contains(p) && liveSet.Contains(p.a) && liveSet.Contains(p.b)).ToList();
            var before = overlapping;
            overlapping = now;
            foreach (var p in order) Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in ended) Send(p, "OnTriggerExit");
        }

        static void Send(Pair p, string message)
        {
            if (p.a.IsAlive && p.a.gameObject.IsAlive) p.a.gameObject.SendMessageInternal(message, p.b);
            if (p.b.IsAlive && p.b.gameObject.IsAlive) p.b.gameObject.SendMessageInternal(message, p.a);
        }
    }
}
