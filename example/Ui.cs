using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace WarGroupsHost
{
    /// <summary>What the Unity editor would have made: objects, prefabs and the inspector's values.</summary>
    public static class Ui
    {
        public static string TextsDir = Path.Combine(AppContext.BaseDirectory, "Texts");

        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component, new()
        {
            T c = go.AddComponent<T>();
            if (c is Button b) { Text t = go.GetComponent<Text>() ?? go.AddComponent<Text>(); go.AddComponent<Image>(); b.targetGraphic = t; }
            if (c is Dropdown d) d.captionText = Add<Text>(Obj("caption", go.transform));
            return c;
        }

        /// <summary>An object with a component: the fields that `set` gives, the rest but `leave` filled (see Fill).</summary>
        public static T Make<T>(string name, Transform parent = null, Action<T> set = null, bool active = true, params string[] leave) where T : Component, new()
        {
            T c = Add<T>(Obj(name, parent, active));
            set?.Invoke(c);
            Fill(c, leave);
            return c;
        }

        /// <summary>A prefab (an asset) holding such a component; `runtime` fields are the script's own state (or handed in by
        /// its creator) and stay null.</summary>
        public static T Prefab<T>(string name, Action<T> set = null, params string[] runtime) where T : Component, new()
        {
            T c = Make(name, null, set, true, runtime);
            Engine.MakePrefab(c.gameObject);
            return c;
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            Text t = Add<Text>(Obj(name, parent));
            t.text = text;
            return t;
        }

        /// <summary>Blank objects under the parent for the named fields of a script, typed as each field (Text, Button, Slider...
        /// or a plain object); returns the last one.</summary>
        public static GameObject Put(Component c, Transform parent, string fields, bool active = true)
        {
            GameObject go = null;
            foreach (string name in fields.Split(' '))
            {
                FieldInfo f = c.GetType().GetField(name);
                go = Obj(name, parent, active);
                Type t = f.FieldType;
                object v = t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? (object)go.transform
                    : typeof(Ui).GetMethod("Add").MakeGenericMethod(t).Invoke(null, new object[] { go });
                f.SetValue(c, v);
            }
            return go;
        }

        public static TextAsset Texts(string name)
        {
            string file = Path.Combine(TextsDir, name + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
        }

        public static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }

        /// <summary>
        /// Fills what the inspector would hold: serializable classes and their array elements are never null; unset
        /// UI and GameObject fields get blank child objects named after the field; sprites and clips get blank
        /// placeholders (the art is not in the files); TextAssets are read from the text files of the same name.
        /// </summary>
        public static void Fill(Component c, params string[] leave)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || leave.Contains(f.Name)) continue;
                    object v = f.GetValue(c);
                    object filled = Value(f.FieldType, v, f.Name, c.transform);
                    if (!ReferenceEquals(filled, v)) f.SetValue(c, filled);
                }
        }

        static object Value(Type type, object v, string name, Transform parent)
        {
            if (type == typeof(Sprite)) return v ?? new Sprite(name);
            if (type == typeof(AudioClip)) return v ?? new AudioClip(name);
            if (type == typeof(TextAsset)) return v ?? Texts(name);
            if (type == typeof(GameObject)) return v ?? Obj(name, parent);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (v != null) return v;
                if (type == typeof(Transform) || type == typeof(RectTransform)) return Obj(name, parent).transform;
                if (type == typeof(Graphic)) type = typeof(Image);
                if (type.Assembly != typeof(Component).Assembly) return null;
                GameObject go = Obj(name, parent);
                MethodInfo add = typeof(Ui).GetMethod("Add").MakeGenericMethod(type);
                return add.Invoke(null, new object[] { go });
            }
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                Array a = (Array)v;
                if ((a == null || a.Length == 0) && (e == typeof(Sprite) || e == typeof(AudioClip)))
                    a = Array.CreateInstance(e, 12);
                if (a == null || !(e == typeof(Sprite) || e == typeof(AudioClip) || Serializable(e))) return v;
                for (int i = 0; i < a.Length; i++) a.SetValue(Value(e, a.GetValue(i), name + i, parent), i);
                return a;
            }
            if (Serializable(type))
            {
                if (v == null) v = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip) || Serializable(f.FieldType) || (f.FieldType.IsArray && f.FieldType.GetElementType() == typeof(AudioClip)))
                        f.SetValue(v, Value(f.FieldType, f.GetValue(v), f.Name, parent));
                return v;
            }
            return v;
        }

        static bool Serializable(Type t)
        {
            return t.IsClass && t != typeof(string) && !typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Component).Assembly;
        }
    }
}
