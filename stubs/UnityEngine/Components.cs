// Stand-in for Unity's assets and built-in components: sprites, clips and text assets as plain objects; Animator,
// AudioSource and LineRenderer keep what they were given; sphere colliders; NavMeshAgent moves its object. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Assets are plain named objects. Animator and AudioSource only record triggers and played
    /// clips for the host to read, LineRenderer stores positions, and NavMeshAgent walks in a
    /// straight line when Move is called, with no navigation mesh.
    /// </summary>
    public class Sprite : Object { public Sprite() { } public Sprite(string name) { m_Name = name; } }
    public class AudioClip : Object { public AudioClip() { } public AudioClip(string name) { m_Name = name; } }

    public class TextAsset : Object
    {
        [SerializeField] internal string m_Text = string.Empty;
        public TextAsset() { }
        public TextAsset(string text) { m_Text = text; }
        public string text { get { return m_Text; } }
    }

    public class Animator : Behaviour
    {
        [SerializeField] internal float m_Speed = 1f;
        /// <summary>Triggers set since the host last read them (the animations a player would see start).</summary>
        [System.NonSerialized] public readonly List<string> Triggers = new List<string>();
        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] internal float m_Volume = 1f;
        [System.NonSerialized] public readonly List<AudioClip> Played = new List<AudioClip>();
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        /// <summary>
        /// This stub ignores volumeScale and only records the clip; Unity plays it at that scale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { Played.Add(clip); }
    }

    public class LineRenderer : Component
    {
        [SerializeField] internal Vector3[] m_Positions = new Vector3[0];
        public int positionCount
        {
            get { return m_Positions.Length; }
            set { System.Array.Resize(ref m_Positions, value); }
        }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }

    public class Collider : Behaviour { }

    public class SphereCollider : Collider
    {
        [SerializeField] internal float m_Radius = 0.5f;
        [SerializeField] internal Vector3 m_Center;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        internal Vector3 WorldCenter { get { return transform.position + m_Center; } }
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return m_Radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    /// <summary>Walks its object in a straight line toward the destination at speed, stopping within stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        [SerializeField] internal float m_Speed = 3.5f;
        [SerializeField] internal float m_StoppingDistance;
        [System.NonSerialized] internal bool hasDestination;
        [System.NonSerialized] internal Vector3 m_Destination;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
        public Vector3 destination { get { return hasDestination ? m_Destination : transform.position; } set { SetDestination(value); } }

        public NavMeshPath path
        {
            get { return new NavMeshPath { corners = hasDestination ? new[] { transform.position, m_Destination } : new[] { transform.position } }; }
        }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            hasDestination = true;
            // This stub always returns true; Unity returns false when the destination request
            // fails.
            return true;
        }

        internal void Move(float dt)
        {
            if (!hasDestination) return;
            Vector3 pos = transform.position;
            if (Vector3.Distance(pos, m_Destination) <= m_StoppingDistance) { hasDestination = false; return; }
            transform.position = Vector3.MoveTowards(pos, m_Destination, m_Speed * dt);
        }
    }
}
