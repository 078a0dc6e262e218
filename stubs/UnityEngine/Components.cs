// Stand-in for the Unity engine (not the engine itself): colliders, sound, animation and canvas
// components. There is no device: playing a sound or an animation only records state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] public bool enabled = true;
        public bool isTrigger;

        /// <summary>The rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal virtual bool Bounds(out Vector3 center, out Vector3 extents)
        {
            center = extents = Vector3.zero;
            return false;
        }

        /// <summary>Box against box, each as the world-axis box that holds it.</summary>
        internal bool Overlaps(Collider other)
        {
            if (!Bounds(out Vector3 c1, out Vector3 e1) || !other.Bounds(out Vector3 c2, out Vector3 e2)) return false;
            Vector3 d = c1 - c2;
            return Mathf.Abs(d.x) <= e1.x + e2.x && Mathf.Abs(d.y) <= e1.y + e2.y && Mathf.Abs(d.z) <= e1.z + e2.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Bounds(out Vector3 worldCenter, out Vector3 extents)
        {
            worldCenter = transform.TransformPoint(center);
            Vector3 h = Vector3.Scale(transform.lossyScale, size) / 2;
            Vector3 a = transform.right * h.x, b = transform.up * h.y, c = transform.forward * h.z;
            extents = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
            return true;
        }
    }

    /// <summary>Has no mesh here, so it touches nothing.</summary>
    public class MeshCollider : Collider { }

    public class Rigidbody : Component { }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public class AudioSource : Behaviour
    {
        [SerializeField] float m_Pitch = 1, m_Volume = 1;
        public AudioClip clip;
        public bool playOnAwake = true;
        public float spatialBlend, minDistance = 1, maxDistance = 500;
        public AudioRolloffMode rolloffMode;

        /// <summary>The one-shot clips played, in order (no device plays them).</summary>
        public readonly List<AudioClip> playedOneShots = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        /// <summary>Kept between -3 and 3, as the engine does.</summary>
        public float pitch { get { return m_Pitch; } set { m_Pitch = Mathf.Clamp(value, -3, 3); } }

        /// <summary>Kept between 0 and 1, as the engine does.</summary>
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0, 1); } }

        public void Play() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip oneShot) => PlayOneShot(oneShot, 1);
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => playedOneShots.Add(oneShot);
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() => isPlaying = true;
    }

    public class Animator : Behaviour { }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        public Sprite sprite;
        public Type type;
        public float fillAmount = 1;
    }
}
