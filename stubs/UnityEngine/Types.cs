// Stand-in for the Unity engine: the value types, statics and components the scripts use
// (vectors, Mathf, Random, Time, Input, Camera, PlayerPrefs, Debug, Animator, AudioSource,
// 2D colliders), the UI, SceneManagement and EventSystems parts. Only the called members.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v.x == x && v.y == y && v.z == z;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
        }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        /// <summary>
        /// Only stores the given angles, unlike Unity, which builds a rotation from them and
        /// derives eulerAngles back from that rotation; no rotation is computed here.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Plane
    {
        Vector3 normal;
        float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public bool Raycast(Ray ray, out float enter)
        {
            float a = Vector3.Dot(ray.direction, normal);
            enter = 0;
            if (Mathf.Approximately(a, 0)) return false;
            enter = (-Vector3.Dot(ray.origin, normal) - distance) / a;
            return enter > 0;
        }
    }

    public struct RaycastHit2D { }
    public struct Touch { public int fingerId; }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
        public static bool Approximately(float a, float b) =>
            Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
        /// <summary>
        /// The result can equal min but never max here, whereas Unity's float Range is inclusive of
        /// both ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes a prefixed line to standard output instead of Unity's console.
        /// </summary>
        public static void Log(object message) => Console.WriteLine("Log: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        internal static void LogException(Exception e) =>
            LogError($"{e.GetType().Name}: {e.Message} (in {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name})");
    }

    public static class Handheld
    {
        /// <summary>
        /// Only prints a line, where Unity vibrates the device.
        /// </summary>
        public static void Vibrate() => Console.WriteLine("Handheld: vibrate");
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down;
        /// <summary>
        /// Always 0 in this stub, so scripts never see a touch, unlike Unity on touch devices.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    // An orthographic camera looking along +z from z = -10: screen and world x, y are the same.
    public class Camera : Behaviour
    {
        /// <summary>
        /// A fixed camera here that is never null; Unity's Camera.main is the enabled camera tagged
        /// MainCamera, or null when there is none.
        /// </summary>
        public static Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, position.z - 10);
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, -10), Vector3.forward);
    }

    // Kept in the file that PLAYERPREFS_FILE names, else playerprefs.txt in the working folder.
    public static class PlayerPrefs
    {
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        static Dictionary<string, int> values;

        public static string FilePath { get => path; set { path = value; values = null; } }

        public static IReadOnlyDictionary<string, int> All => Values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2))
                        values[line[0]] = int.Parse(line[1]);
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void Save() => File.WriteAllLines(path, Values.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1), offset;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class SpriteRenderer : Behaviour { }

    // Silent: Play only marks the source as playing.
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // A trigger leads to the state of its own name, or to the one the scene maps it to
    // (a bool or integer as "name=value"); the scene's clip events run while in their state.
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string defaultState = "";
        public string state { get; private set; } = "";
        float stateTime;
        readonly Dictionary<string, string> next = new Dictionary<string, string>();
        readonly List<(string state, float time, Action action, bool repeat)> events = new List<(string, float, Action, bool)>();

        public void Map(string parameter, string toState) => next[parameter] = toState;
        public void AddEvent(string inState, float time, Action action, bool repeat = false) => events.Add((inState, time, action, repeat));
        public void SetTrigger(string name) => Play(next.TryGetValue(name, out var s) ? s : name);
        public void SetBool(string name, bool value) => Parameter(name + "=" + value.ToString().ToLower());
        public void SetInteger(string name, int value) => Parameter(name + "=" + value);
        void Parameter(string key) { if (next.TryGetValue(key, out var s)) Play(s); }
        public void Play(string stateName) { state = stateName; stateTime = 0; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        internal void Tick(float dt)
        {
            float from = stateTime;
            stateTime += dt * speed;
            string now = state;
            foreach (var e in events.Where(e => e.state == now).ToList())
            {
                bool due = e.repeat ? Math.Floor(stateTime / e.time) > Math.Floor(from / e.time) : from < e.time && stateTime >= e.time;
                if (due && state == now) Engine.Guard(e.action);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>
        /// Clamped to 0..1 in this stub; Unity's Slider clamps to its own minValue and maxValue,
        /// which default to 0 and 1 and which this stub lacks.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp01(value); }
    }

    public class ScrollRect : Behaviour { public float horizontalNormalizedPosition; }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene, buildIndex = Engine.activeIndex };
        public static void LoadScene(string sceneName) => Engine.LoadNow(Engine.Find(sceneName), false);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            Engine.LoadNow(sceneBuildIndex, mode == LoadSceneMode.Additive);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            Engine.LoadLater(Engine.Find(sceneName), mode == LoadSceneMode.Additive);
        public static bool UnloadScene(string sceneName) => Engine.Unload(sceneName);
    }
}

namespace UnityEngine.EventSystems
{
    // No UI is hit by the pointer.
    public class EventSystem : Behaviour
    {
        public static EventSystem current = new EventSystem();
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
