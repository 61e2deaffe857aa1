// Stand-in for Unity's player loop: the live objects, script messages, coroutines, destroys and the engine's serializer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<Behaviour> deferredAwakes;
        internal static bool inFrame;

        internal static void ResetState()
        {
            foreach (var go in objects.ToList()) DestroyNow(go, false);
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            deferredAwakes = null;
            inFrame = false;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.IsAlive && !g.IsAsset).ToList(); }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                // Only scene GameObjects and their components are searched, so a type such as
                // Material or ScriptableObject finds nothing here, while Unity's FindObjectsOfType
                // also returns loaded objects of such types.
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToList())
                    if (c.IsAlive && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) break;
            }
            methods[key] = m;
            return m;
        }

        internal static bool Has(Component c, string name) { return Find(c.GetType(), name, 0) != null; }

        // Calls a message on one script: 0 arguments, or 1 (arg) where the method takes one.
        internal static object Call(Component c, string name, object arg = null, bool withArg = false)
        {
            var m = withArg ? Find(c.GetType(), name, 1) ?? Find(c.GetType(), name, 0) : Find(c.GetType(), name, 0);
            if (m == null) return null;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                // Any message whose method returns an IEnumerator starts a coroutine here, even
                // Update; Unity does this for messages such as Start but refuses a coroutine
                // Update with an error.
                if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
                return result;
            }
            catch (TargetInvocationException e)
            {
                ScriptError(c.GetType().Name + "." + name, e.InnerException);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string method, object arg)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
                if (c.IsAlive) Call(c, method, arg, true);
        }

        internal static void Broadcast(string method, object arg)
        {
            foreach (var go in SceneObjects())
                if (go.activeInHierarchy) SendMessage(go, method, arg);
        }

        // ---- life cycle ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in req.Types)
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(go.transform)) return go.transform;
                return ReplaceTransform(go, type);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            go.Attach(c);
            Serializer.FillNulls(c);
            if (go.activeInHierarchy && !go.IsAsset) Awake(c as Behaviour);
            return c;
        }

        static Component ReplaceTransform(GameObject go, Type type)
        {
            var old = go.transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.CopyLocal(old);
            go.components[go.components.IndexOf(old)] = t;
            t.owner = go;
            t.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = t;
            foreach (var child in old.children) { child.parentTransform = t; t.children.Add(child); }
            go.transformComponent = t;
            old.destroyed = true;
            return t;
        }

        static void Awake(Behaviour b)
        {
            if (b == null || b.awoken) return;
            if (deferredAwakes != null) { if (!deferredAwakes.Contains(b)) deferredAwakes.Add(b); return; }
            b.awoken = true;
            if (b is MonoBehaviour) Call(b, "Awake");
            if (b.IsAlive && b.enabled && b.owner.activeInHierarchy) Enable(b);
        }

        static void Enable(Behaviour b)
        {
            if (b.enabledSent) return;
            b.enabledSent = true;
            if (b is MonoBehaviour) Call(b, "OnEnable");
        }

        static void Disable(Behaviour b)
        {
            if (!b.enabledSent) return;
            b.enabledSent = false;
            if (b is MonoBehaviour) Call(b, "OnDisable");
        }

        // Runs Awake/OnEnable of everything the action creates only once it is all built, as a scene load does.
        internal static void Build(Action build)
        {
            var outer = deferredAwakes;
            deferredAwakes = new List<Behaviour>();
            try { build(); }
            finally
            {
                var list = deferredAwakes;
                deferredAwakes = outer;
                foreach (var b in list)
                    if (b.IsAlive && b.owner.activeInHierarchy && !b.owner.IsAsset) Awake(b);
            }
        }

        internal static List<Behaviour> RunningBehaviours(GameObject go)
        {
            return go.Hierarchy(true).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.IsAlive && b.enabledSent).ToList();
        }

        internal static void ActiveChanged(GameObject go, List<Behaviour> before)
        {
            foreach (var b in before)
                if (!b.IsRunning) { Disable(b); StopCoroutines(b); }
            foreach (var b in go.Hierarchy(false).SelectMany(g => g.components).OfType<Behaviour>().ToList())
            {
                if (!b.IsAlive || b.owner.IsAsset) continue;
                if (!b.awoken) Awake(b);
                else if (b.enabled) Enable(b);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.owner == null || !b.owner.activeInHierarchy || b.owner.IsAsset) return;
            if (!b.awoken) { Awake(b); return; }
            if (b.enabled) Enable(b); else Disable(b);
        }

        static List<MonoBehaviour> Running()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList())
                .OfType<MonoBehaviour>().Where(b => b.IsAlive && b.enabled && b.awoken).ToList();
        }

        internal static void RunStarts()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var list = Running().Where(b => !b.started).ToList();
                if (list.Count == 0) return;
                foreach (var b in list)
                    if (b.IsRunning && !b.started) { b.started = true; Call(b, "Start"); }
            }
        }

        internal static void Message(string name)
        {
            foreach (var b in Running())
                if (b.IsRunning && b.started) Call(b, name);
        }

        internal static void EngineUpdates()
        {
            foreach (var c in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).ToList())
                if (!(c is MonoBehaviour) && c.IsAlive && c.IsRunning) c.EngineUpdate();
        }

        // A script's exception is logged and the frame goes on, as in Unity; the host keeps them for its checks.
        internal static void ScriptError(string where, Exception e)
        {
            UnityHost.errors.Add(new ScriptException(where, e));
            Debug.LogError(where + ": " + e);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void RunDestroys(bool all)
        {
            var due = pendingDestroys.Where(p => all || p.Value <= Time.time + 1e-6f).ToList();
            foreach (var p in due) pendingDestroys.Remove(p);
            foreach (var p in due) if (p.Key.IsAlive) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj, bool messages = true)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject, messages);
                foreach (var c in go.components.ToList()) if (!(c is Transform)) DestroyNow(c, messages);
                go.transform.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            var comp = obj as Component;
            // Destroying a Transform destroys its whole GameObject here, while Unity refuses to
            // destroy a Transform and logs an error.
            if (comp is Transform && !comp.gameObject.destroyed) { DestroyNow(comp.gameObject, messages); return; }
            var b = comp as Behaviour;
            if (b != null && messages)
            {
                if (b.enabledSent) Disable(b);
                if (b.awoken && b is MonoBehaviour) { StopCoroutines(b); Call(b, "OnDestroy"); }
            }
            obj.destroyed = true;
            if (comp != null && comp.owner != null && !(comp is Transform)) comp.owner.components.Remove(comp);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void StopCoroutines(Behaviour b)
        {
            foreach (var co in coroutines.Where(c => c.owner == b)) co.done = true;
            coroutines.RemoveAll(c => c.owner == b);
        }

        static bool Waiting(Coroutine co)
        {
            if (co.waitingFor != null && !co.waitingFor.done) return true;
            if (co.waitingOperation != null && !co.waitingOperation.isDone) return true;
            if (co.resumeAt > Time.time + 1e-6f) return true;
            return false;
        }

        static void Step(Coroutine co)
        {
            co.waitingFor = null; co.waitingOperation = null; co.resumeAt = 0f;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                co.done = true;
                ScriptError(co.owner.GetType().Name + " coroutine", e);
                return;
            }
            if (!more) { co.done = true; return; }
            var y = co.routine.Current;
            // Unity resumes after WaitForEndOfFrame once the frame is rendered and after
            // WaitForFixedUpdate after the physics step; here any yielded value other than these
            // four types, null included, resumes at the next frame's RunCoroutines pass.
            if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is Coroutine) co.waitingFor = (Coroutine)y;
            else if (y is AsyncOperation) co.waitingOperation = (AsyncOperation)y;
            else if (y is IEnumerator) co.waitingFor = StartCoroutine(co.owner, (IEnumerator)y);
        }

        internal static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || !co.owner.IsAlive || !co.owner.owner.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Waiting(co)) continue;
                Step(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is Material) return new Material((Material)original) { name = original.name + "(Clone)" };
            var go = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(new ReferenceComparer());
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyHierarchy(go, map);
                copy.name = go.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && pair.Key.GetType() != typeof(Transform)) Serializer.CopyFields((Component)pair.Key, (Component)pair.Value, map);
                foreach (var b in map.Values.OfType<Behaviour>().ToList())
                    if (b.owner.activeInHierarchy) Awake(b);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            foreach (var c in source.components.Where(c => c.IsAlive))
            {
                Component copy;
                if (c is Transform)
                {
                    if (c.GetType() != typeof(Transform)) ReplaceTransform(go, c.GetType());
                    copy = go.transform;
                    go.transform.CopyLocal((Transform)c);
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    if (c is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
                }
                map[c] = copy;
            }
            foreach (var child in source.transform.children.Where(t => t.IsAlive))
            {
                var childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        internal class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }

    // A script's exception, kept by the host (play/ or a test) as Unity would log it.
    internal sealed class ScriptException : Exception
    {
        public ScriptException(string where, Exception inner) : base(where + ": " + inner.Message, inner) { }
    }
}
