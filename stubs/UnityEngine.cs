// Stand-in for the game engine (UnityEngine): not the engine, a plain replacement with only the
// members the scripts call. Objects, components, messages, a frame loop (one frame = 0.02 s),
// coroutines, Invoke, scene loading through builders that the host registers, resources read from
// Resources/ beside the binary, and the gaze ray test. No rendering: "visible" means active with no
// zero scale on the object or a parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        /// <summary>
        /// Exact comparison here; Unity's Vector3 == treats vectors closer than about 1e-5 as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Rotation about z, then x, then y (degrees), as the engine orders Euler angles.
        public static Quaternion Euler(float ex, float ey, float ez)
        {
            double r = Math.PI / 360;
            Quaternion qx = new Quaternion((float)Math.Sin(ex * r), 0, 0, (float)Math.Cos(ex * r));
            Quaternion qy = new Quaternion(0, (float)Math.Sin(ey * r), 0, (float)Math.Cos(ey * r));
            Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(ez * r), (float)Math.Cos(ez * r));
            return qy * qx * qz;
        }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double sinX = 2 * (w * x - y * z);
                double ex = Math.Abs(sinX) >= 1 ? Math.PI / 2 * Math.Sign(sinX) : Math.Asin(sinX);
                double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }
        private static float Deg(double rad)
        {
            double d = Math.Round(rad * 180 / Math.PI, 4) % 360;
            return (float)(d < 0 ? d + 360 : d);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        /// <summary>The object the head looks at (set by the host's look command).</summary>
        public GameObject target;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; target = null; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>Hits the gazed object when it has a collider and is visible.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            GameObject go = ray.target;
            if (go == null || !go.IsVisible()) return false;
            hit.collider = go.GetComponent<Collider>();
            return hit.collider != null;
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    }

    public class Object
    {
        private string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            // Destruction is immediate here; Unity defers Destroy to the end of the frame.
            if (go != null) { go.DestroyTree(); return; }
            Component c = obj as Component;
            if (c != null && c.gameObject != null)
            {
                c.gameObject.components.Remove(c);
                Engine.SendTo(c, "OnDestroy");
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            // Any object's root is kept here; Unity applies DontDestroyOnLoad only to root objects
            // and warns otherwise.
            go.transform.Root().gameObject.keep = true;
        }

        public static Object Instantiate(Object original)
        {
            // Only GameObjects can be cloned here, and the copy keeps the original name; Unity
            // names its clone with (Clone) appended.
            return ((GameObject)original).CloneTree(null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keep;
        internal bool inScene;
        private readonly Transform ownTransform;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            inScene = true;
            Engine.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag) return false;
                return inScene && !destroyed;
            }
        }

        /// <summary>Active, and no zero scale on it or a parent.</summary>
        public bool IsVisible()
        {
            if (!activeInHierarchy) return false;
            for (Transform t = ownTransform; t != null; t = t.parent)
                if (t.localScale.x == 0 || t.localScale.y == 0) return false;
            return true;
        }

        public void SetActive(bool value)
        {
            // Only Awake follows activation; OnEnable and OnDisable are never sent in this stub,
            // unlike Unity.
            activeSelfFlag = value;
            if (value) Engine.AwakePending(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Awake(c);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T) return c as T;
            return null;
        }

        /// <summary>Calls the method on each script; like the engine, a receiver may take no argument.</summary>
        public void SendMessage(string method, object value)
        {
            foreach (Component c in components.ToArray())
                if (Engine.FindMethod(c.GetType(), method, 1) != null) Engine.SendTo(c, method, value); else Engine.SendTo(c, method);
        }

        /// <summary>Finds an active object by name, or by an "a/b/c" path of names up its parents.</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (go.name != names[names.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = names.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.gameObject.name != names[i]) break;
                }
                if (i < 0 && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
            {
                Engine.SendTo(c, "OnDestroy");
                c.destroyed = true;
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
            destroyed = true;
            inScene = false;
            Engine.objects.Remove(this);
        }

        internal GameObject CloneTree(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.layer = layer;
            copy.tag = tag;
            copy.activeSelfFlag = activeSelfFlag;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                // Components are copied member by member, so references to objects keep pointing
                // at the originals; Unity's Instantiate redirects references inside the cloned
                // hierarchy to the copies.
                Component cc = c.Copy();
                copy.Attach(cc);
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Local and world position are the same field here, whatever the parent; in Unity
        /// localPosition is relative to the parent.
        /// </summary>
        public Vector3 localPosition { get { return position; } set { position = value; } }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform FindChild(string childName)
        {
            foreach (Transform t in children) if (t.gameObject.name == childName) return t;
            return null;
        }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

        internal Transform Root() { return parentTransform == null ? this : parentTransform.Root(); }

        internal string Path() { return parentTransform == null ? gameObject.name : parentTransform.Path() + "/" + gameObject.name; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool awoken;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        /// <summary>Runs to the next yield when what it waits for is over.</summary>
        internal void Step()
        {
            if (owner.destroyed || owner.gameObject == null || owner.gameObject.destroyed) { done = true; return; }
            if (waitFor is AsyncOperation && !((AsyncOperation)waitFor).isDone) return;
            if (waitFor is WaitForSeconds && Time.time < ((WaitForSeconds)waitFor).until) return;
            if (waitFor is Coroutine && !((Coroutine)waitFor).done) return;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) ((WaitForSeconds)y).until = Time.time + ((WaitForSeconds)y).seconds;
                waitFor = y;
                return;
            }
            done = true;
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// A fixed 0.02 s per frame; Unity's deltaTime is the real time the last frame took.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message + string.Empty); }
    }

    public enum RuntimePlatform { Android }

    public enum KeyCode { Escape, Home }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class LayerMask
    {
        internal static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "FeedBack", "Left", "Util", "Right" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever the machine; Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath = ".";
        internal static bool quit;

        public static void Quit()
        {
            // Quit only prints and raises a flag the host loop checks; Unity ends the player.
            if (!quit) Engine.Print("quit");
            quit = true;
        }

        public static AsyncOperation LoadLevelAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public byte[] data = new byte[0];
        /// <summary>
        /// Width and height are ignored, and LoadImage only keeps the bytes and always succeeds;
        /// Unity decodes PNG or JPG data and returns false on bad data.
        /// </summary>
        public Texture2D(int width, int height) { }
        public bool LoadImage(byte[] bytes) { data = bytes; return true; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Material : Object
    {
        public Texture mainTexture;
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        internal readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string prop, Vector2 offset) { offsets[prop] = offset; }
        public void SetTextureScale(string prop, Vector2 scale) { scales[prop] = scale; }
        public Vector2 GetTextureOffset(string prop) { Vector2 v; offsets.TryGetValue(prop, out v); return v; }
        public Vector2 GetTextureScale(string prop) { Vector2 v; scales.TryGetValue(prop, out v); return v; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        internal override Component Copy() { Renderer r = (Renderer)base.Copy(); r.material = new Material(); return r; }
    }

    public class Collider : Component
    {
        /// <summary>Size before the object's scale.</summary>
        public Vector3 size = Vector3.one;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                // Only the size scaled by the object's own localScale; Unity's bounds are a
                // world-space box with a center, affected by parents' scale and rotation too.
                return new Bounds { size = new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) };
            }
        }
    }

    public class BoxCollider : Collider { }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;

        /// <summary>The active camera on an object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class LightmapData
    {
        public Texture2D lightmapFar;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>A prefab the host registered, or Resources/name.* beside the binary.</summary>
        public static Object Load(string path)
        {
            Object o;
            if (prefabs.TryGetValue(path, out o) || loaded.TryGetValue(path, out o)) return o;
            string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (file.EndsWith(".xml") || file.EndsWith(".txt"))
                o = new TextAsset { text = File.ReadAllText(file), name = path };
            else
            {
                Texture2D t = new Texture2D(0, 0) { name = path };
                t.LoadImage(File.ReadAllBytes(file));
                o = t;
            }
            loaded[path] = o;
            return o;
        }

        /// <summary>
        /// The type is ignored; Unity returns only an asset of that type.
        /// </summary>
        public static Object Load(string path, Type type) { return Load(path); }
    }

    /// <summary>Reads file:// URLs at once; no bytes when the file is absent.</summary>
    public class WWW
    {
        public byte[] bytes = new byte[0];
        public WWW(string url)
        {
            string file = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            while (file.StartsWith("//")) file = file.Substring(1);
            // The file is read at once in the constructor, so isDone is always true; Unity's WWW
            // loads asynchronously.
            if (File.Exists(file)) bytes = File.ReadAllBytes(file);
        }
        public bool isDone { get { return true; } }
        public void Dispose() { }
    }

    /// <summary>The frame loop, the scene list, message sending and scene loading.</summary>
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<Component> awakeLater;

        /// <summary>Where printed lines go (the host's output).</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Run at the start of every frame (the headset's gaze and trigger).</summary>
        public static event Action BeforeFrame;
        private static readonly Queue<Action> posted = new Queue<Action>();
        public static string sceneName;

        internal static void Print(string line) { Output(line); }

        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        /// <summary>Runs the call on the main thread in the next frame, after BeforeFrame (as the engine does UnitySendMessage).</summary>
        public static void Post(Action call) { posted.Enqueue(call); }

        /// <summary>Keeps a built object out of the scene as a prefab for Resources.Load.</summary>
        public static void RegisterPrefab(string name, GameObject prefab)
        {
            foreach (Transform t in AllOf(prefab.transform)) { t.gameObject.inScene = false; objects.Remove(t.gameObject); }
            Resources.prefabs[name] = prefab;
        }

        /// <summary>The object and all below it.</summary>
        internal static IEnumerable<Transform> AllOf(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToArray()) foreach (Transform d in AllOf(c)) yield return d;
        }

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        public static string PathOf(GameObject go) { return go.transform.Path(); }

        /// <summary>Drops every object not kept, builds the named scene, then wakes its scripts.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) go.DestroyTree();
            sceneName = name;
            Print("scene " + name);
            awakeLater = new List<Component>();
            try { builders[name](); }
            finally
            {
                List<Component> wake = awakeLater;
                awakeLater = null;
                foreach (Component c in wake) Awake(c);
            }
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awoken) return;
            if (awakeLater != null) { awakeLater.Add(c); return; }
            if (!c.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            SendTo(c, "Awake");
        }

        internal static void AwakePending(GameObject go)
        {
            foreach (Transform t in AllOf(go.transform))
                foreach (Component c in t.gameObject.components.ToArray()) Awake(c);
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            methods[key] = m;
            return m;
        }

        internal static void SendTo(Component c, string method, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method, args.Length);
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>One frame: gaze, posted messages, Start, FixedUpdate, Update, coroutines, Invoke, scene loads.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            if (BeforeFrame != null) Safe(BeforeFrame);
            for (int n = posted.Count; n > 0; n--) Safe(posted.Dequeue());
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && IsLive(mb)) { mb.started = true; Safe(() => SendTo(mb, "Start")); }
            // FixedUpdate runs once each frame here; Unity runs it on its own fixed step, zero or
            // several times a frame.
            foreach (MonoBehaviour mb in live) if (mb.started && IsLive(mb)) Safe(() => SendTo(mb, "FixedUpdate"));
            foreach (MonoBehaviour mb in live) if (mb.started && IsLive(mb)) Safe(() => SendTo(mb, "Update"));
            foreach (Coroutine co in coroutines.ToArray()) Safe(co.Step);
            coroutines.RemoveAll(co => co.done);
            foreach (Pending p in invokes.ToArray())
            {
                if (p.at > Time.time + 0.0001f) continue;
                invokes.Remove(p);
                if (!p.owner.destroyed) Safe(() => SendTo(p.owner, p.method));
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.1f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    Safe(() => LoadScene(op.sceneName));
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            Input.down.Clear();
        }

        /// <summary>Like the engine, a script's exception is logged and the frame goes on.</summary>
        public static void Safe(Action call)
        {
            try { call(); }
            catch (Exception e)
            {
                Coroutine co = call.Target as Coroutine;
                if (co != null) co.done = true;
                string at = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
                Print("error: " + e.GetType().Name + ": " + e.Message + " " + at);
            }
        }

        private static bool IsLive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) list.Add((MonoBehaviour)c);
            return list;
        }

        public static void PressKey(KeyCode key) { Input.down.Add(key); }

        public static bool QuitRequested { get { return Application.quit; } }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerClick }

    /// <summary>The editor-wired gaze callbacks of an object.</summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public class TriggerEvent : UnityEngine.Events.UnityEvent { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        private void Fire(EventTriggerType type)
        {
            foreach (Entry e in triggers.ToArray()) if (e.eventID == type) e.callback.Invoke();
        }

        public void OnPointerEnter(PointerEventData eventData) { Fire(EventTriggerType.PointerEnter); }
        public void OnPointerExit(PointerEventData eventData) { Fire(EventTriggerType.PointerExit); }
        public void OnPointerClick(PointerEventData eventData) { Fire(EventTriggerType.PointerClick); }
    }
}
