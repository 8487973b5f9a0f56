// Part of the Unity stand-in: copies a GameObject hierarchy the way Instantiate does, field by
// serialized field, pointing references inside the copied hierarchy at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            var pairs = new List<(Component, Component)>();
            GameObject copy = CloneTree(source, null, map, pairs);
            foreach (var (from, to) in pairs)
                CopyFields(from, to, map);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name);
            go.activeSelf = source.activeSelf;
            if (parent != null)
                go.transform.SetParentRaw(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            pairs.Add((source.transform, go.transform));
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component nc = go.AddComponentRaw(c.GetType());
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly)
                return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f) || f.Name == "children" || f.Name == "_parent")
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Events.UnityEventBase ev)
                return Activator.CreateInstance(ev.GetType());
            if (value is Array arr)
            {
                Array na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                    na.SetValue(CopyValue(arr.GetValue(i), map), i);
                return na;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    nl.Add(CopyValue(item, map));
                return nl;
            }
            // Any other reference, such as an instance of a [Serializable] class or a Dictionary,
            // ends up shared between source and copy. Unity's Instantiate gives the copy its own
            // instance of a serialized [Serializable] class object.
            return value;
        }
    }
}
