// Stand-in for Unity's Instantiate: copies a whole hierarchy with its components and their serialized fields
// (public or [SerializeField]), pointing references inside the copied hierarchy at the copies. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy in two passes. CopyTree builds every object and component and
    /// maps each original to its copy. CopyFields then fills the serialized fields, resolving
    /// references through that map so that links inside the hierarchy point at the copies. An
    /// object that is neither GameObject nor Component has only its own fields copied. Field lists
    /// are cached per type.
    /// </summary>
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static T Clone<T>(T original, Action<GameObject> place) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                T copy = (T)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            root.name = source.name + "(Clone)";
            root.transform.m_LocalPosition = source.transform.position;
            place?.Invoke(root);
            Engine.Refresh(root);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true);
            go.m_Tag = source.m_Tag;
            go.m_Active = source.m_Active;
            map[source] = go;
            foreach (Component c in source.components.Where(c => !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(copy);
                map[c] = copy;
            }
            Engine.Register(go);
            if (parent != null) { go.transform.m_Parent = parent; parent.children.Add(go.transform); }
            foreach (Transform child in source.transform.children.Where(t => !t.destroyed))
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static FieldInfo[] Serialized(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if ((t.Namespace == "UnityEngine" && t.IsValueType) || t == typeof(Events.UnityAction)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized(from.GetType()))
                f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Type t = value.GetType();
            if (value is Delegate d) return d.Target is Object target ? Delegate.CreateDelegate(t, CloneValue(target, map, depth), d.Method) : d;
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType || depth > 8) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t, list.Count);
                foreach (object item in list) copy.Add(CloneValue(item, map, depth + 1));
                return copy;
            }
            object obj = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in Serialized(t)) f.SetValue(obj, CloneValue(f.GetValue(value), map, depth + 1));
            return obj;
        }
    }
}
