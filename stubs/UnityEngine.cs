// Stand-in for the Unity engine (UnityEngine): not a rebuild of Unity, only the members the game's
// scripts call, doing plainly what they say. Objects and components live in memory, there is no
// rendering; Engine (at the end) is the host's handle on the frame loop and the scene builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

// the host reads an object's own components (GameObject.components)
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : (o == null && IsNull(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Unity's rule: a destroyed object, or a component that no GameObject carries (made with new), is null
        static bool IsNull(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return true;
            return o is Component c && ReferenceEquals(c.gameObject, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            GameObject copy = Engine.Clone(source, parent);
            if (original is Component comp) return (T)(Object)copy.GetComponent(comp.GetType());
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Engine.destroyQueue.Add((obj, Engine.time + t));
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        public string tag = "Untagged";
        public RectTransform transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            asset = Engine.buildingAssets;
            if (!asset) Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is called. Turning an object on only runs Awake
        /// for behaviours not yet awoken, and turning it off drops the coroutines of its whole
        /// tree, as Unity also stops them.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.AwakeTree(this);
            else Engine.StopCoroutinesTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && !asset)
            {
                Engine.behaviours.Add(m);
                if (activeInHierarchy && !Engine.loading) Engine.Awake(m);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list, includeInactive);
        }

        /// <summary>
        /// Matches names only, so a name with "/" is compared as plain text, while Unity's Find
        /// reads it as a path of parents.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && !go.destroyed && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        /// <summary>
        /// Unlike Unity's SetParent, which by default keeps the world position by changing
        /// localPosition, this keeps localPosition as it is, so the object moves with its new
        /// parent.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.time + time)); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed step of Engine.frameTime times timeScale (1/30 s at scale 1), where Unity
        /// measures the real time of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.frameTime * timeScale; } }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        // max included, as Unity's
        public static float Range(float min, float max) { return min + random.Next(0, 1 << 24) / (float)((1 << 24) - 1) * (max - min); }
    }

    public static class Debug
    {
        public static bool quiet = true;
        /// <summary>
        /// Silent unless quiet is set false, and then written to standard error; Unity's Debug.Log
        /// always logs to its console.
        /// </summary>
        public static void Log(object message) { if (!quiet) Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        public static string dataPath = Engine.FindDataPath();
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cardgame");
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting; unlike Unity's Quit, the program goes on running.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }

    public enum KeyCode { Space }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>
        /// Always false in this stub; Unity reports whether the key went down this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public class TextAsset : Object
    {
        public string text;
    }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        // a TextAsset from Assets/Resources/<path>.json or .txt; missing art comes back blank, named after the path
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in new[] { ".json", ".txt" })
                {
                    string file = Path.Combine(Application.dataPath, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
                }
                if (type == typeof(TextAsset)) return null;
                type = typeof(GameObject);
            }
            if (type == typeof(GameObject))
            {
                Engine.buildingAssets = true;
                try { return new GameObject(path); } finally { Engine.buildingAssets = false; }
            }
            // For Sprite, AudioClip and other types nothing is read from disk. Unlike Unity's
            // Load, which gives null when no asset exists, the result here is never null.
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = path;
            return o;
        }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying;
        /// <summary>
        /// No sound is played. isPlaying just records whether a clip is set and stays true until
        /// Stop, unlike Unity, where it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour { }
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
    public class CanvasRenderer : Component
    {
        public float alpha = 1f;
        public void SetAlpha(float a) { alpha = a; }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Unlike Unity, the camera and any scale are ignored and the result is always true. The
        /// point is offset by the sum of localPosition up the parents: screen (100, 50) with rect
        /// at (30, 0) under a parent at (20, 10) gives (50, 40).
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.localPosition;
            for (Transform t = rect.parent; t != null; t = t.parent) p = p + t.localPosition;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }

    // The host's handle on the stand-in: the frame loop, the scene builder and the object lists.
    public static class Engine
    {
        public static float frameTime = 1f / 30f;
        public static float time;
        public static bool loading, buildingAssets;
        public static Action<string> sceneBuilder;
        internal static string pendingScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(Object, float)> destroyQueue = new List<(Object, float)>();

        // src/Assets when run from anywhere under the checkout: the current folder's first, then the program's
        internal static string FindDataPath()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (string dir = start; dir != null; dir = Path.GetDirectoryName(dir))
                    if (Directory.Exists(Path.Combine(dir, "src", "Assets"))) return Path.Combine(dir, "src", "Assets");
            return "Assets";
        }

        public static IEnumerable<T> FindAll<T>()
        {
            foreach (MonoBehaviour m in behaviours.ToList())
                if (m is T t && !m.destroyed && m.gameObject.activeInHierarchy) yield return t;
        }
        public static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed); }

        // builds a scene: objects made inside build() wait for their Awake until all are made
        public static void LoadNow(string scene)
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            loading = true;
            try { sceneBuilder(scene); } finally { loading = false; }
            foreach (MonoBehaviour m in behaviours.ToList())
                if (m.gameObject.activeInHierarchy) Awake(m);
        }

        internal static void Awake(MonoBehaviour m)
        {
            if (m.awoken || m.destroyed) return;
            m.awoken = true;
            CallMessage(m, "Awake");
        }
        internal static void AwakeTree(GameObject go)
        {
            if (go.asset || loading || !go.activeInHierarchy) return;
            foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>()) Awake(m);
        }
        internal static void StopCoroutinesTree(GameObject go)
        {
            coroutines.RemoveAll(c => IsChildOf(c.owner.transform, go.transform));
        }
        static bool IsChildOf(Transform t, Transform root)
        {
            for (Transform p = t; p != null; p = p.parent) if (p == root) return true;
            return false;
        }

        static void CallMessage(MonoBehaviour m, string method)
        {
            MethodInfo mi = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (mi == null) return;
            try { mi.Invoke(m, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        // Start of the behaviours that are awake and not started: as in Unity, before the frame's input and Updates
        public static void StartPending()
        {
            foreach (MonoBehaviour m in behaviours.ToList())
            {
                if (m.destroyed || !m.awoken || m.started || !m.gameObject.activeInHierarchy) continue;
                m.started = true;
                CallMessage(m, "Start");
            }
        }

        // one frame: Start, Update, coroutines, Invoke, delayed Destroy, then a pending scene load
        public static void Frame()
        {
            time += frameTime * Time.timeScale;
            StartPending();
            foreach (MonoBehaviour m in behaviours.ToList())
                if (!m.destroyed && m.started && m.gameObject.activeInHierarchy) CallMessage(m, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (coroutines.Contains(co) && co.waitUntil <= time) Step(co);
            foreach (var inv in invokes.ToList())
            {
                if (inv.Item3 > time) continue;
                invokes.Remove(inv);
                if (inv.Item1 != null) CallMessage(inv.Item1, inv.Item2);
            }
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroyQueue.ToList())
            {
                if (d.Item2 > time) continue;
                destroyQueue.Remove(d);
                if (d.Item1 is GameObject go) Remove(go);
                else if (d.Item1 is Component c && c.gameObject != null) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
            behaviours.RemoveAll(m => ReferenceEquals(m.gameObject, go));
            coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, go));
        }

        internal static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                if (co.owner.destroyed) break;
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Anything yielded other than WaitForSeconds or a nested IEnumerator, a Coroutine
                // included, waits only until the next frame; Unity would wait for a yielded
                // Coroutine to finish.
                co.waitUntil = y is WaitForSeconds w ? time + w.seconds : time + frameTime * 0.5f;
                return;
            }
            coroutines.Remove(co);
        }

        // Instantiate: copies the tree; references into the copied tree point at the copies, others are kept
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try { copy = CopyTree(source, parent, map); }
            finally { loading = wasLoading; }
            foreach (var pair in map)
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                CopyFields(from, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.SetParent(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields are copied. Unlike Unity's Instantiate, private fields
                    // marked [SerializeField] are not, so the copy keeps their initial values.
                    if (f.IsNotSerialized || !f.IsPublic) continue;
                    object v = f.GetValue(from);
                    // as Unity: plain classes and dictionaries are not copied, the copy keeps its own
                    if (v != null && !f.FieldType.IsValueType && !(v is string || v is Object || v is Array || v is IList)) continue;
                    f.SetValue(to, CopyValue(v, map));
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(CopyValue(e, map));
                return copy;
            }
            return v;
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
