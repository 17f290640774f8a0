// Stand-in for the Unity engine, the host program of the scripts, which is not rebuilt.
// It holds only what the scripts call and does what they rely on: objects and their
// hierarchy, the life cycle called by name (Awake, OnEnable, Start, Update, OnDisable),
// Invoke and coroutines on scaled time, 2D triggers, the pointer's mouse messages,
// scenes and clip events. Engine is the frame driver that the host (example/) runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Only a null reference tests false here. In Unity, a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal string scene;
        bool active = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            Engine.components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is MonoBehaviour m && activeInHierarchy) Engine.Enable(m);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Changed(this, !was);
        }

        public void SendMessage(string methodName)
        {
            // Nothing happens when no component has the method. Unity's default SendMessage logs
            // an error when there is no receiver.
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, methodName);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.invokes.RemoveAll(p => p.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Vector3 localEuler;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>
        /// Only the z angle is carried through parents, and there is no scale. Unity's Transform
        /// composes full 3D rotation and scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            float angle = Angle;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            position = world;
            localEuler.z = angle - (p?.Angle ?? 0);
        }

        float Angle => localEuler.z + (parentTransform?.Angle ?? 0);

        static Vector3 Turn(float degrees, Vector3 v)
        {
            if (degrees == 0) return v;
            float r = degrees * Mathf.Deg2Rad, c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(parentTransform.Angle, localPosition);
            set => localPosition = parentTransform == null ? value : Turn(-parentTransform.Angle, value - parentTransform.position);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(localEuler.x, localEuler.y, Mathf.Repeat(Angle, 360));
            set => localEuler = new Vector3(value.x, value.y, value.z - (parentTransform?.Angle ?? 0));
        }

        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
        public Vector3 up => Turn(Angle, Vector3.up);
        public Vector3 right => Turn(Angle, Vector3.right);
        public void Rotate(Vector3 eulers) => localEuler += eulers;
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Translate(float x, float y, float z) => position += Turn(Angle, new Vector3(x, y, z));
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wake;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
        internal int scene, frames;
        internal bool additive;
    }

    // The frame driver and the scenes: what the engine does between the scripts' calls.
    public static class Engine
    {
        internal sealed class Pending { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        static GameObject hovered, pressed;
        static bool building, inFrame, downPending, upPending;
        static string buildingScene;
        static (int index, bool additive)? pendingLoad;
        internal static string activeScene = "";
        internal static int activeIndex = -1, frameCount;

        public static IReadOnlyList<Component> Components => components;
        public static IReadOnlyList<GameObject> Objects => objects;

        // The scene assets: each scene's name, in build order, with what builds its objects.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static void Register(GameObject go)
        {
            go.scene = building ? buildingScene : activeScene;
            objects.Add(go);
        }

        internal static bool Call(MonoBehaviour m, string name, params object[] args)
        {
            var key = (m.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = m.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                methods[key] = method;
            }
            if (method == null) return false;
            try { method.Invoke(m, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Enable(MonoBehaviour m)
        {
            if (building) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
        }

        internal static void Changed(GameObject go, bool on)
        {
            if (building) return;
            if (!on) overlaps.RemoveWhere(p => p.Item1.gameObject == go || p.Item2.gameObject == go);
            foreach (var c in go.components.ToList())
            {
                if (c is Animator a && on) a.Play(a.defaultState);
                if (!(c is MonoBehaviour m)) continue;
                if (on) Enable(m);
                else
                {
                    Call(m, "OnDisable");
                    coroutines.RemoveAll(r => r.owner == m);
                }
            }
            foreach (Transform t in go.transform)
                if (t.gameObject.activeSelf) Changed(t.gameObject, on);
        }

        internal static void AddInvoke(MonoBehaviour m, string method, float time, float rate) =>
            invokes.Add(new Pending { owner = m, method = method, due = Time.time + time, rate = rate });

        internal static Coroutine Start(MonoBehaviour m, IEnumerator routine)
        {
            var c = new Coroutine { owner = m, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) coroutines.Remove(c);
            else c.wake = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static IEnumerable<T> Live<T>() where T : Behaviour =>
            components.OfType<T>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();

        static void StartPending()
        {
            foreach (var m in Live<MonoBehaviour>())
                if (!m.started && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    Call(m, "Start");
                }
        }

        // Scenes: a load ends every object of the old scene, then builds, wakes and starts the new one.
        internal static int Find(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return index;
        }

        /// <summary>
        /// Outside a frame the scene loads at once. Unity's LoadScene always completes in the next
        /// frame.
        /// </summary>
        internal static void LoadNow(int index, bool additive)
        {
            if (index < 0 || index >= scenes.Count) return;
            if (inFrame) pendingLoad = (index, additive);
            else Load(index, additive);
        }

        internal static AsyncOperation LoadLater(int index, bool additive)
        {
            if (index < 0) return null;
            var op = new AsyncOperation { scene = index, additive = additive };
            operations.Add(op);
            return op;
        }

        static void Load(int index, bool additive)
        {
            if (!additive)
            {
                // A single load clears every object. Unity keeps objects marked DontDestroyOnLoad.
                objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); operations.Clear(); overlaps.Clear();
                hovered = pressed = null;
                activeScene = scenes[index].name;
                activeIndex = index;
            }
            buildingScene = scenes[index].name;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var go in objects.Where(o => o.scene == buildingScene && o.transform.parent == null).ToList())
                if (go.activeSelf) Changed(go, true);
            StartPending();
        }

        internal static bool Unload(string name)
        {
            var gone = objects.Where(o => o.scene == name).ToList();
            objects.RemoveAll(gone.Contains);
            components.RemoveAll(c => gone.Contains(c.gameObject));
            invokes.RemoveAll(p => gone.Contains(p.owner.gameObject));
            coroutines.RemoveAll(c => gone.Contains(c.owner.gameObject));
            return gone.Count > 0;
        }

        // The pointer, as the host moves it: world x, y and screen x, y are the same.
        public static void PointerDown(float x, float y)
        {
            PointerMove(x, y);
            downPending = true;
        }

        public static void PointerMove(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void PointerUp() => upPending = true;

        static bool Contains(BoxCollider2D c, Vector3 p)
        {
            var o = c.transform.position;
            return Math.Abs(p.x - o.x - c.offset.x) <= c.size.x / 2 && Math.Abs(p.y - o.y - c.offset.y) <= c.size.y / 2;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x + a.offset.x - q.x - b.offset.x) < (a.size.x + b.size.x) / 2
                && Math.Abs(p.y + a.offset.y - q.y - b.offset.y) < (a.size.y + b.size.y) / 2;
        }

        static void Send(GameObject go, string message, object arg = null)
        {
            foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
                if (m.enabled) Call(m, message, arg);
        }

        static void Pointer()
        {
            Input.down = downPending;
            downPending = false;
            var hit = Live<BoxCollider2D>().Where(c => Contains(c, Input.mousePosition))
                .OrderBy(c => c.transform.position.z).FirstOrDefault()?.gameObject;
            if (hit != hovered)
            {
                if (hovered) Send(hovered, "OnMouseExit");
                if (hit) Send(hit, "OnMouseEnter");
                hovered = hit;
            }
            if (Input.down && hit)
            {
                pressed = hit;
                Send(hit, "OnMouseDown");
            }
            if (upPending)
            {
                upPending = false;
                if (pressed) Send(pressed, "OnMouseUp");
                pressed = null;
            }
        }

        /// <summary>
        /// Bodies move only by velocity, while Unity's Rigidbody2D also falls under gravity by
        /// default. Any overlapping pair with a Rigidbody2D gets OnTriggerEnter2D, with no
        /// isTrigger check and no exit or stay messages. Unity sends trigger messages only when a
        /// collider is a trigger.
        /// </summary>
        static void Physics(float dt)
        {
            foreach (var body in components.OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy).ToList())
                body.transform.position += (Vector3)(body.velocity * dt);
            var live = Live<BoxCollider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    BoxCollider2D a = live[i], b = live[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!overlaps.Contains((a, b))) entered.Add((a, b));
                }
            overlaps = now;
            foreach (var (a, b) in entered)
            {
                if (a.gameObject.activeInHierarchy) Send(a.gameObject, "OnTriggerEnter2D", b);
                if (b.gameObject.activeInHierarchy) Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        // One frame of the given length: loads, physics, pointer, Start and Update, invokes, coroutines, clips.
        public static void Frame(float seconds)
        {
            inFrame = true;
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var op in operations.ToList())
            {
                // Progress rises by 0.1 a frame up to 0.9, however much the scene holds.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, ++op.frames * 0.1f);
                else if (op.allowSceneActivation)
                {
                    operations.Remove(op);
                    Load(op.scene, op.additive);
                    op.progress = 1;
                    op.isDone = true;
                    break;
                }
            }
            Physics(Time.deltaTime);
            Pointer();
            StartPending();
            foreach (var m in Live<MonoBehaviour>())
                if (m.started && m.enabled && m.gameObject.activeInHierarchy) Call(m, "Update");
            foreach (var p in invokes.ToList())
            {
                if (p.due > Time.time || !invokes.Contains(p)) continue;
                if (p.rate > 0) p.due += p.rate;
                else invokes.Remove(p);
                Call(p.owner, p.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || c.frame == frameCount) continue;
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (Time.time >= c.wake) Step(c);
            }
            foreach (var a in Live<Animator>()) a.Tick(Time.deltaTime);
            Input.down = false;
            inFrame = false;
            if (pendingLoad is var (index, additive))
            {
                pendingLoad = null;
                Load(index, additive);
            }
        }

        // The game running for the given time, in frames of 0.02 s.
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Frame(0.02f);
        }
    }
}
