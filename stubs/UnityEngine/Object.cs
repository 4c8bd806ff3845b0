// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour):
// hierarchy, components, lifecycle by name, Instantiate of whole hierarchies, Destroy, Find and tags. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [SerializeField] internal string m_Name = string.Empty;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : base.Equals(other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0f) Engine.DestroyLater(obj, Time.time + t);
            else Engine.DestroyAtFrameEnd(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
        }
    }

    public sealed class GameObject : Object
    {
        [SerializeField] internal string m_Tag = "Untagged";
        [SerializeField] internal bool m_Active = true;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal long serial;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            m_Name = name;
            // Every new GameObject gets a RectTransform as its first component here, while Unity
            // gives a plain Transform unless a RectTransform is asked for.
            AttachComponent(new RectTransform());
            Engine.Register(this);
        }
        internal GameObject(string name, bool bare) { m_Name = name; }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.m_Active) return false;
                return true;
            }
        }
        internal bool IsSceneObject { get { return !isAsset && !destroyed; } }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.Refresh(this);
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            AttachComponent(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return default(T);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.SelfAndDescendants()) yield return g;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/") ? go.transform.Path().EndsWith(name.TrimStart('/')) : go.name == name) return go;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.m_Tag == tag && g.activeInHierarchy).ToArray();
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.m_Tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Vector3 m_LocalScale = new Vector3(1, 1, 1);
        [SerializeField] internal Quaternion m_Rotation = Quaternion.identity;
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        /// <summary>
        /// The rotation is stored as set and never combined with the parents' rotations, while in
        /// Unity this is the world rotation and includes every parent's rotation.
        /// </summary>
        public Quaternion rotation { get { return m_Rotation; } set { m_Rotation = value; } }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_LocalScale;
                for (Transform p = m_Parent; p != null; p = p.m_Parent) s = new Vector3(s.x * p.m_LocalScale.x, s.y * p.m_LocalScale.y, s.z * p.m_LocalScale.z);
                return s;
            }
        }
        /// <summary>
        /// World position here is built from the parents' positions and scales only, while Unity
        /// also applies each parent's rotation, so a rotated parent moves its children differently
        /// in Unity. For example, with a parent at (10, 0, 0) and scale 2, a child at local (1, 0,
        /// 0) is at (12, 0, 0).
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (m_Parent == null) return m_LocalPosition;
                Vector3 pp = m_Parent.position, ps = m_Parent.lossyScale;
                return new Vector3(pp.x + m_LocalPosition.x * ps.x, pp.y + m_LocalPosition.y * ps.y, pp.z + m_LocalPosition.z * ps.z);
            }
            set { m_LocalPosition = ToLocal(m_Parent, value); }
        }

        static Vector3 ToLocal(Transform parent, Vector3 world)
        {
            if (parent == null) return world;
            Vector3 pp = parent.position, ps = parent.lossyScale;
            return new Vector3(Div(world.x - pp.x, ps.x), Div(world.y - pp.y, ps.y), Div(world.z - pp.z, ps.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) m_LocalPosition = ToLocal(newParent, world);
            Engine.Refresh(gameObject);
        }

        /// <summary>
        /// A root object keeps its place in this stub, while Unity moves it to the front of the
        /// scene's root objects.
        /// </summary>
        public void SetAsFirstSibling()
        {
            if (m_Parent == null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(0, this);
        }

        public Transform Find(string childName)
        {
            Transform t = this;
            foreach (string part in childName.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        internal string Path() { return m_Parent == null ? name : m_Parent.Path() + "/" + name; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    // The game's map is a canvas laid flat on the ground, where its units walk on the X-Z plane. The stand-in has no
    // rotations, so every canvas lies that way: anchored (x, y) is local (x, z), and anchored z is the height.
    public sealed class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_SizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.z); }
            set { m_LocalPosition = new Vector3(value.x, m_LocalPosition.y, value.y); }
        }
        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(m_LocalPosition.x, m_LocalPosition.z, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.z, value.y); }
        }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!value && this is SphereCollider sphere) Engine.ForgetContacts(sphere);
                if (m_GameObject != null) Engine.Refresh(m_GameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, running;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, Time.time + time); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute() { } public SpaceAttribute(float height) { this.height = height; } }
}
