// Stand-in for Unity's GameObject: components, active state, tags and layers, and scene look-ups by name or tag.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool activeSelfFlag = true;
        internal bool keptOnLoad;
        internal bool asset;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transformComponent = new Transform();
            Attach(transformComponent);
            Engine.Register(this);
        }

        public Transform transform { get { return transformComponent; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is kept as the layer here; Unity rejects layers outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined in its
        /// tag list.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transformComponent; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }

        internal bool IsAsset { get { return transformComponent.root.gameObject.asset; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            var before = Engine.RunningBehaviours(this);
            activeSelfFlag = value;
            Engine.ActiveChanged(this, before);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => c.IsAlive && type.IsInstanceOfType(c)); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.IsAlive && c.GetType().Name == type); }

        public Component[] GetComponents(Type type) { return Typed(type, components.Where(c => c.IsAlive && type.IsInstanceOfType(c))); }

        public Component GetComponentInChildren(Type type) { return InChildren(type, false).FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type) { return Typed(type, InChildren(type, false)); }

        public T[] GetComponentsInChildren<T>() { return InChildren(typeof(T), false).Cast<T>().ToArray(); }

        public Component GetComponentInParent(Type type)
        {
            for (var t = transformComponent; t != null; t = t.parentTransform)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        // This object and its descendants, depth first; inactive ones only when asked.
        internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transformComponent.children.ToList())
                foreach (var g in child.gameObject.Hierarchy(includeInactive))
                    yield return g;
        }

        IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            return Hierarchy(includeInactive).SelectMany(g => g.components).Where(c => c.IsAlive && type.IsInstanceOfType(c));
        }

        static Component[] Typed(Type type, IEnumerable<Component> found)
        {
            var list = found.ToList();
            var elementType = typeof(Component).IsAssignableFrom(type) ? type : typeof(Component);
            var array = (Component[])Array.CreateInstance(elementType, list.Count);
            for (int i = 0; i < list.Count; i++) array[i] = list[i];
            return array;
        }

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var go in Engine.SceneObjects())
            {
                if (go.transform.parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
                var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (parts.Length == 1)
                return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.tagName == tag && g.activeInHierarchy);
        }

        internal void SendMessageInternal(string method, object arg) { Engine.SendMessage(this, method, arg); }
    }
}
