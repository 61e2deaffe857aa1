// Stand-in for Unity's serializer: fills a new component's null serialized fields and copies fields for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].
        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        yield return f;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray
                && !typeof(Delegate).IsAssignableFrom(t) && (t.IsSerializable || t == typeof(AnimationCurve))
                && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        internal static void FillNulls(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (var f in Serialized(target.GetType()))
            {
                var value = f.GetValue(target);
                var type = f.FieldType;
                if (value != null)
                {
                    if (IsSerializableClass(type) && !(target is Component && depth > 0)) FillNulls(value, depth + 1);
                    // An array of serializable classes holds no nulls: each element is an instance, its own fields filled.
                    if (type.IsArray && type.GetArrayRank() == 1 && IsSerializableClass(type.GetElementType()))
                        for (int i = 0; i < ((Array)value).Length; i++)
                        {
                            if (((Array)value).GetValue(i) == null)
                                ((Array)value).SetValue(Activator.CreateInstance(type.GetElementType(), true), i);
                            FillNulls(((Array)value).GetValue(i), depth + 1);
                        }
                    continue;
                }
                if (type == typeof(string)) f.SetValue(target, "");
                else if (type.IsArray && type.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (IsList(type)) f.SetValue(target, Activator.CreateInstance(type));
                else if (IsSerializableClass(type))
                {
                    var inner = Activator.CreateInstance(type, true);
                    FillNulls(inner, depth + 1);
                    f.SetValue(target, inner);
                }
            }
        }

        // Copies a component's fields to its clone; references into the cloned hierarchy point at the clones.
        internal static void CopyFields(Component source, Component target, Dictionary<object, object> map)
        {
            bool script = source is MonoBehaviour;
            for (var t = source.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (script && (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
                    var value = Copy(f.GetValue(source), map, !script);
                    if (value != Skip) f.SetValue(target, value);
                }
        }

        static readonly object Skip = new object();

        static object Copy(object value, Dictionary<object, object> map, bool engineState)
        {
            if (value == null) return null;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            object mapped;
            // Through the map, two fields sharing one plain serializable object share one copy in
            // the clone; Unity serializes such objects inline, so each field gets its own copy.
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            // Delegates are kept here, or rebound to a mapped target; Unity does not serialize
            // delegate fields, so a script's clone in Unity does not carry them over.
            if (value is Delegate)
            {
                var d = (Delegate)value;
                if (d.Target != null && map.TryGetValue(d.Target, out mapped) && d.GetInvocationList().Length == 1)
                    return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
                return d;
            }
            if (type.IsValueType) return value;
            if (type.IsArray)
            {
                var array = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    var item = Copy(array.GetValue(i), map, engineState);
                    copy.SetValue(item == Skip ? null : item, i);
                }
                return copy;
            }
            if (value is IList && (IsList(type) || engineState))
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (var item in (IList)value)
                {
                    var element = Copy(item, map, engineState);
                    copy.Add(element == Skip ? null : element);
                }
                return copy;
            }
            if (value is IDictionary && engineState)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (DictionaryEntry e in (IDictionary)value) copy[Copy(e.Key, map, engineState)] = Copy(e.Value, map, engineState);
                return copy;
            }
            bool deep = type.IsSerializable || (engineState && type.Assembly == typeof(Object).Assembly);
            if (!deep || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return engineState || type.IsSerializable ? value : Skip;
            var obj = Activator.CreateInstance(type, true);
            map[value] = obj;
            // Every non-readonly field of a nested object is copied, private and [NonSerialized]
            // ones included; Unity copies only the fields its serialization rules admit.
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral)
                    {
                        var inner = Copy(f.GetValue(value), map, engineState || type.Assembly == typeof(Object).Assembly);
                        if (inner != Skip) f.SetValue(obj, inner);
                    }
            return obj;
        }
    }
}
