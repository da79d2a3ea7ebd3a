// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members the scripts call.
// Host runs the frames; the console is the screen, and nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine (not Unity API): frames, touches and a fresh scene.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool loading;
        internal static long frame;
        internal static double Now => frame / 60.0;

        internal class Timer
        {
            public MonoBehaviour owner;
            public double due, repeat;
            public IEnumerator routine;
            public string method;
        }

        /// <summary>Runs one frame of 1/60 s with the given touches down.</summary>
        public static void Frame(params Touch[] touches)
        {
            Input.touches = touches;
            frame++;
            var behaviours = Live();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                if (!IsLive(b)) continue;
                b.started = true;
                // Awake runs only on the first frame the behaviour is enabled and its object
                // active, just before Start, unlike Unity, which calls Awake as soon as an active
                // object gets the component, even when the behaviour is disabled.
                Send(b, "Awake");
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started && IsLive(b))) Send(b, "Update");
            foreach (var t in timers.Where(t => t.due <= Now + 1e-5).ToList())
            {
                timers.Remove(t);
                if (t.owner == null) continue;
                // A coroutine goes on while its object is inactive, and only a destroyed owner
                // drops it, unlike Unity, which stops coroutines when their object is deactivated.
                if (t.routine != null) { Resume(t); continue; }
                Send(t.owner, t.method);
                if (t.repeat > 0) { t.due += t.repeat; timers.Add(t); }
            }
            Collide();
            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
        }

        /// <summary>Runs frames until the given seconds of game time have passed.</summary>
        public static void Run(double seconds)
        {
            for (long end = frame + (long)Math.Round(seconds * 60); frame < end;) Frame();
        }

        /// <summary>Empties the scene and sets the clock back to 0, as a new start of the program.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) Kill(o);
            timers.Clear();
            doomed.Clear();
            touching.Clear();
            frame = 0;
            Input.touches = new Touch[0];
        }

        static List<MonoBehaviour> Live() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(IsLive).ToList();

        static bool IsLive(MonoBehaviour b) => b != null && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Resume(Timer t)
        {
            try
            {
                if (!t.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            // Any yielded value other than WaitForSeconds waits one frame here, unlike Unity,
            // where a yielded Coroutine waits for that routine to end.
            t.due = Now + (t.routine.Current is WaitForSeconds w ? w.seconds : 1 / 60.0);
            timers.Add(t);
        }

        /// <summary>Calls a message by name, private too; an exception is printed and the frame goes on.</summary>
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        static void Collide()
        {
            // Only enabled BoxColliders are tested, in x and y, with no Rigidbody needed and only
            // OnCollisionEnter sent, unlike Unity, which needs a Rigidbody for collision messages
            // and also sends OnCollisionStay and OnCollisionExit.
            var boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>().Where(c => c.enabled)
                .Select(c => (collider: c, at: c.transform.position, size: c.transform.lossyScale)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (Math.Abs(a.at.x - b.at.x) * 2 >= Math.Abs(a.size.x) + Math.Abs(b.size.x) || Math.Abs(a.at.y - b.at.y) * 2 >= Math.Abs(a.size.y) + Math.Abs(b.size.y)) continue;
                    now.Add((a.collider, b.collider));
                    if (touching.Contains((a.collider, b.collider))) continue;
                    Enter(a.collider, b.collider);
                    Enter(b.collider, a.collider);
                }
            touching = now;
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().Where(IsLive).ToList())
                Send(b, "OnCollisionEnter", new Collision { collider = other });
        }

        static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) Kill(child.gameObject);
                g.transform.Attach(null);
                objects.Remove(g);
            }
            o.destroyed = true;
        }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Dead => destroyed;

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object o) => o is Object b && this == b;

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Copies a GameObject with its children and components; under a parent it keeps its local position.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied in this stub, unlike Unity, which also takes a
            // component and returns that component's copy.
            var copy = Copy((GameObject)(Object)original, map);
            foreach (var c in map.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var mine)) f.SetValue(c, mine);
            copy.name += "(Clone)";
            copy.transform.Attach(parent);
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject o, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(o.name) { tag = o.tag, active = o.active };
            map[o] = copy;
            map[o.transform] = copy.transform;
            copy.transform.localPosition = o.transform.localPosition;
            copy.transform.localScale = o.transform.localScale;
            copy.transform.localEulerAngles = o.transform.localEulerAngles;
            foreach (var c in o.components)
            {
                var mine = (Component)c.MemberwiseClone();
                mine.gameObject = copy;
                if (mine is MonoBehaviour b) b.started = false;
                copy.components.Add(mine);
                map[c] = mine;
            }
            foreach (Transform child in o.transform) Copy(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) => Host.doomed.Add(o);
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (!Host.loading) Host.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is TextMesh) AddComponent<Renderer>();
            return c;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        /// <summary>Unity gives this to Behaviour, Collider and Renderer.</summary>
        public bool enabled = true;

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Dead => gameObject.Dead;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
        Transform up;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => up; set => SetParent(value); }

        public Vector3 position
        {
            get => up == null ? localPosition : up.TransformPoint(localPosition);
            set => localPosition = up == null ? value : up.InverseTransformPoint(value);
        }

        public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform to)
        {
            var world = position;
            Attach(to);
            position = world;
        }

        internal void Attach(Transform to)
        {
            up?.children.Remove(this);
            up = to;
            to?.children.Add(this);
        }

        Vector3 TransformPoint(Vector3 v)
        {
            // Only the z angle is used in the rotation, unlike Unity, which applies the full 3D
            // rotation.
            var p = Turn(Vector3.Scale(localScale, v), localEulerAngles.z) + localPosition;
            return up == null ? p : up.TransformPoint(p);
        }

        Vector3 InverseTransformPoint(Vector3 world)
        {
            var p = Turn((up == null ? world : up.InverseTransformPoint(world)) - localPosition, -localEulerAngles.z);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180;
            float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
        }

        /// <summary>Finds a descendant by a path of names such as "Group 1/Dagger Wrap 1".</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Timer { owner = this, routine = routine });

        public void StopCoroutine(IEnumerator routine) => Host.timers.RemoveAll(t => t.routine == routine);

        public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);

        public void InvokeRepeating(string method, float time, float repeatRate) =>
            Host.timers.Add(new Host.Timer { owner = this, method = method, due = Host.Now + time, repeat = repeatRate });
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        /// <summary>
        /// The getter gives the shared material itself, unlike Unity, where reading material gives
        /// this renderer its own copy of the shared one.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class Collider : Component { }

    /// <summary>A unit box scaled by its object's lossyScale, centred on the object, in x and y.</summary>
    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collider collider;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public enum TextAnchor { MiddleCenter }

    /// <summary>The stand-in's own base of the text components: each prints "name: text" when its text changes.</summary>
    public class TextComponent : Behaviour
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                if (value != shown) Console.WriteLine(name + ": " + value);
                shown = value;
            }
        }
    }

    public class TextMesh : TextComponent
    {
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color;
    }

    /// <summary>Maps a 1080 x 1920 px screen at 20 px a unit, centred on the camera.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Host.objects.FirstOrDefault(o => o.CompareTag("MainCamera") && o.activeInHierarchy)?.GetComponent<Camera>();

        /// <summary>
        /// The mapping is fixed and ignores the camera's size, projection and rotation and the real
        /// screen, unlike Unity, which uses the camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3(transform.position.x + (p.x - 540) / 20, transform.position.y + (p.y - 960) / 20, p.z);
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        public static float time => (float)Host.Now;

        /// <summary>
        /// This is always 1/60 s, the length of a Host frame, unlike Unity, where it is the
        /// measured time of the last frame.
        /// </summary>
        public static float deltaTime => 1 / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, key=value a line, written at each set.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

        /// <summary>
        /// Every set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value.ToString();
            System.IO.File.WriteAllLines(File, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// Reads Resources/&lt;path&gt;.txt beside the program and builds it once, outside the scene. One
    /// object a line, root first, fields split by ';': the name (later ones a path under the root),
    /// then "copy &lt;prefab&gt;", "with &lt;components&gt;" (a disabled one marked '-'), "tag &lt;tag&gt;",
    /// "at x y z" and "scale s" or "scale x y z".
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out var root))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                loaded[path] = root = System.IO.File.Exists(file) ? Build(System.IO.File.ReadAllLines(file)) : null;
            }
            return root;
        }

        static GameObject Build(string[] lines)
        {
            bool outer = Host.loading;
            Host.loading = true;
            GameObject root = null;
            foreach (var line in lines.Where(l => l.Trim() != ""))
            {
                var fields = line.Split(';').Select(f => f.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
                var path = string.Join(" ", fields[0]);
                int cut = path.LastIndexOf('/');
                var parent = root == null ? null : cut < 0 ? root.transform : root.transform.Find(path.Substring(0, cut));
                var prefab = fields.FirstOrDefault(f => f[0] == "copy");
                var o = prefab == null ? new GameObject() : Object.Instantiate((GameObject)Load(prefab[1]), parent);
                o.name = path.Substring(cut + 1);
                if (prefab == null) o.transform.Attach(parent);
                root ??= o;
                foreach (var f in fields.Skip(1))
                {
                    var n = f.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0).ToArray();
                    if (f[0] == "tag") o.tag = f[1];
                    if (f[0] == "at") o.transform.localPosition = new Vector3(n[0], n[1], n[2]);
                    if (f[0] == "scale") o.transform.localScale = n.Length == 1 ? new Vector3(n[0], n[0], n[0]) : new Vector3(n[0], n[1], n[2]);
                    if (f[0] == "with")
                        foreach (var name in f.Skip(1))
                            o.AddComponent(AppDomain.CurrentDomain.GetAssemblies()
                                .Select(a => a.GetType(name.TrimStart('-')) ?? a.GetType("UnityEngine." + name.TrimStart('-')))
                                .First(t => t != null)).enabled = !name.StartsWith("-");
                }
            }
            Host.loading = outer;
            return root;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : TextComponent { }
}
