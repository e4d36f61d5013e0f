// A stand-in for the Unity engine, which no registry serves: only the members that src/ calls, written
// from how it calls them, plus Engine and a few public fields through which a host plays frames, sets
// input and registers scenes. It is not Unity and renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable 660, 661

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Exact component comparison; Unity's Vector3 == treats vectors closer than about 1e-5 as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    }

    public struct Quaternion
    {
        /// <summary>
        /// The stub's Quaternion holds no rotation at all, whereas Unity's identity is (0, 0, 0,
        /// 1).
        /// </summary>
        public static Quaternion identity => default;
    }

    public class Object
    {
        public string name;
        internal bool dead;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject is destroyed here; a Component argument does nothing, while Unity
        /// would remove that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Doom(obj as GameObject, t);
        /// <summary>
        /// A Component argument throws InvalidCastException here, whereas Unity accepts it and
        /// keeps the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        /// <summary>
        /// The rotation argument is ignored.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = original.Clone(null, map);
            // References into the original now point at the copy's own parts.
            foreach (var k in map.Values.OfType<Component>())
                foreach (var f in k.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(k) is Object o && map.TryGetValue(o, out var n)) f.SetValue(k, n);
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly GameObject parent;
        internal readonly List<GameObject> children = new List<GameObject>();
        readonly List<Component> comps = new List<Component>();
        bool active = true;
        internal bool keep;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !dead && (parent is null || parent.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }

        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? parent?.GetComponentInParent<T>();
        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string t) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == t).ToArray();
        public static GameObject FindGameObjectWithTag(string t) => FindGameObjectsWithTag(t).FirstOrDefault();

        internal GameObject Clone(GameObject parent, Dictionary<Object, Object> map)
        {
            var n = new GameObject(name, parent) { tag = tag, active = active };
            n.transform.local = transform.local;
            map[this] = n;
            foreach (var c in comps)
            {
                var k = c.Copy();
                k.gameObject = n;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                n.comps.Add(k);
                map[c] = k;
            }
            foreach (var child in children) child.Clone(n, map);
            return n;
        }

        internal void Kill()
        {
            if (dead) return;
            dead = true;
            foreach (var c in comps) c.dead = true;
            Engine.objects.Remove(this);
            foreach (var child in children) child.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal Vector3 local;
        GameObject parent => gameObject.parent;

        /// <summary>
        /// Position is the parent's position plus an offset, with no rotation or scale as Unity's
        /// transforms have.
        /// </summary>
        public Vector3 position
        {
            get => parent is null ? local : parent.transform.position + local;
            set => local = parent is null ? value : value - parent.transform.position;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// Returns its input unchanged, while Unity converts screen pixels to world space through
        /// the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        // Set by the host: the pointer in world units, whether the mouse button is down, the buttons held.
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static readonly HashSet<string> held = new HashSet<string>();
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.1 s, while Unity reports the last frame's real duration.
        /// </summary>
        public static float deltaTime => 0.1f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static bool hasQuit;
        /// <summary>
        /// Only sets a flag that the host reads; Unity would quit the player.
        /// </summary>
        public static void Quit() => hasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The host's side: scenes, frames and the objects alive.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static int? pending;
        internal static string scene;
        static (string name, Action build)[] scenes;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<GameObject, double> doomed = new Dictionary<GameObject, double>();
        static double time;
        static bool wasHeld;
        static GameObject pressed;

        /// <summary>Clears every object, registers the build settings and opens scene 0.</summary>
        public static void Load(params (string name, Action build)[] buildSettings)
        {
            foreach (var o in objects.ToList()) o.Kill();
            scenes = buildSettings;
            touching.Clear();
            doomed.Clear();
            pending = null;
            pressed = null;
            wasHeld = false;
            Open(0);
        }

        static void Open(int index)
        {
            foreach (var o in objects.Where(o => o.parent is null && !o.keep).ToList()) o.Kill();
            scene = scenes[index].name;
            scenes[index].build();
        }

        internal static void Doom(GameObject g, float t)
        {
            if (g is null || g.dead) return;
            if (!doomed.TryGetValue(g, out var due) || time + t < due) doomed[g] = time + t;
        }

        /// <summary>The components of type T on the objects active in the hierarchy.</summary>
        public static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());

        static void Send(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        static void Tell(GameObject g, string message, params object[] args)
        {
            if (g is null || !g.activeInHierarchy) return;
            foreach (var b in g.GetComponents<MonoBehaviour>()) Send(b, message, args);
        }

        static bool Hits(BoxCollider2D c, Vector3 p, Vector2 size)
        {
            var q = c.transform.position;
            return Math.Abs(q.x - p.x) * 2 < c.size.x + size.x && Math.Abs(q.y - p.y) * 2 < c.size.y + size.y;
        }

        /// <summary>Plays one frame, in Unity's order.</summary>
        public static void Step()
        {
            for (List<MonoBehaviour> fresh; (fresh = Active<MonoBehaviour>().Where(b => !b.awoken).ToList()).Count > 0;)
                foreach (var b in fresh.Where(b => b.gameObject.activeInHierarchy))
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            foreach (var b in Active<MonoBehaviour>().Where(b => b.awoken && !b.started).ToList().Where(b => b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Send(b, "Start");
            }
            Triggers();
            Mouse();
            foreach (var b in Active<MonoBehaviour>().Where(b => b.started).ToList().Where(b => b.gameObject.activeInHierarchy)) Send(b, "Update");

            time += Time.deltaTime;
            foreach (var g in doomed.Where(d => d.Value <= time).Select(d => d.Key).ToList())
            {
                doomed.Remove(g);
                g.Kill();
            }
            if (pending is int index)
            {
                pending = null;
                Open(index);
            }
        }

        /// <summary>
        /// Every overlapping pair of boxes is reported, with no Rigidbody2D or isTrigger check and
        /// no OnTriggerEnter2D, unlike Unity.
        /// </summary>
        static void Triggers()
        {
            var boxes = Active<BoxCollider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Hits(boxes[i], boxes[j].transform.position, boxes[j].size)) now.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in touching.Except(now))
            {
                Tell(a.gameObject, "OnTriggerExit2D", b);
                Tell(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
            foreach (var (a, b) in now)
            {
                Tell(a.gameObject, "OnTriggerStay2D", b);
                Tell(b.gameObject, "OnTriggerStay2D", a);
            }
        }

        static void Mouse()
        {
            if (Input.mouseHeld && !wasHeld)
            {
                pressed = objects.LastOrDefault(o => o.activeInHierarchy && o.GetComponents<BoxCollider2D>().Any(c => Hits(c, Input.mousePosition, default)));
                Tell(pressed, "OnMouseDown");
            }
            else if (!Input.mouseHeld && wasHeld)
            {
                Tell(pressed, "OnMouseUp");
                pressed = null;
            }
            wasHeld = Input.mouseHeld;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}
