// Stand-in for the rest of UnityEngine: time, screen, input, debug output, application, resources,
// device info and the plain render/physics components (values kept, nothing drawn; physics only
// answers casts and finds trigger contacts from the colliders' boxes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { PlayerLoop.Print("Log: " + message); }
        public static void LogError(object message) { PlayerLoop.Print("Error: " + message); }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class Application
    {
        /// <summary>
        /// Settable and Android by default; Unity's is read-only and names the platform the player
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = 30;
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath { get { return PlayerLoop.SaveFolder; } }
        public static string loadedLevelName { get { return PlayerLoop.currentScene; } }

        public static void LoadLevel(string name) { PlayerLoop.LoadLevel(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return PlayerLoop.LoadLevel(levelName, true); }
        public static void OpenURL(string url) { PlayerLoop.Print("OpenURL: " + url); }
        public static void Quit() { PlayerLoop.quitting = true; PlayerLoop.Print("Application.Quit"); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("FISH_DEVICE_ID") ?? "standin-device-0001"; } }
        public static string deviceModel { get { return Environment.GetEnvironmentVariable("FISH_DEVICE_MODEL") ?? "StandIn Phone"; } }
        /// <summary>
        /// Always Handheld here, where Unity reports the actual kind of device.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from Resources/&lt;path&gt;.txt beside the program, else the asset table's prefab, else null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            return PlayerLoop.Prefab(path);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }
    public enum KeyCode { None = 0, Escape = 27, Space = 32, U = 117 }

    /// <summary>No device: touches and keys are only those that whoever plays the user's part sets for a frame.</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Always false and draws nothing; Unity's version returns true on the frame the button is
        /// clicked.
        /// </summary>
        public static bool Button(string text) { return false; }
    }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Material : Object
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
    }
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }
    public class MeshRenderer : Renderer { }
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; }
    public class Animation : Behaviour
    {
        public int playCount;
        /// <summary>
        /// Only counts calls and always answers true; Unity's version plays the default clip and
        /// gives false when there is none.
        /// </summary>
        public bool Play() { playCount++; return true; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    /// <summary>Casts answer from the boxes of the enabled colliders of active objects: a box is its size
    /// (1x1x1 unless a BoxCollider says otherwise) times the scale of the object and its parents, around
    /// the object's position. Nothing moves by physics.</summary>
    public static class Physics
    {
        /// <summary>
        /// Radius 0 means the segment from origin must touch a box, so a ray starting inside a box
        /// hits it, whereas Unity's Raycast skips colliders that contain the origin.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return SphereCastAll(origin, 0f, direction, maxDistance, layerMask).Length > 0;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 end = origin + direction.normalized * maxDistance;
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(c, origin, end) <= radius)
                .Select(c => new RaycastHit { collider = c }).ToArray();
        }

        internal static List<Collider> Colliders()
        {
            return PlayerLoop.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
        }

        static Vector3 HalfSize(Collider c)
        {
            Vector3 size = c is BoxCollider box ? box.size : Vector3.one;
            for (Transform t = c.transform; t != null; t = t.parent)
                size = new Vector3(size.x * t.localScale.x, size.y * t.localScale.y, size.z * t.localScale.z);
            return new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) * 0.5f;
        }

        static float Distance(Vector3 p, Vector3 centre, Vector3 half)
        {
            Vector3 d = p - centre;
            return new Vector3(Mathf.Max(Mathf.Abs(d.x) - half.x, 0f), Mathf.Max(Mathf.Abs(d.y) - half.y, 0f), Mathf.Max(Mathf.Abs(d.z) - half.z, 0f)).magnitude;
        }

        /// <summary>The distance from the segment a-b to the box: convex along the segment, so a ternary search finds it.</summary>
        static float Distance(Collider c, Vector3 a, Vector3 b)
        {
            Vector3 centre = c.transform.position, half = HalfSize(c);
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (Distance(Vector3.Lerp(a, b, m1), centre, half) <= Distance(Vector3.Lerp(a, b, m2), centre, half)) hi = m2; else lo = m1;
            }
            return Distance(Vector3.Lerp(a, b, lo), centre, half);
        }

        /// <summary>Two boxes overlap in the x-y plane.</summary>
        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, ha = HalfSize(a), hb = HalfSize(b);
            return Mathf.Abs(d.x) < ha.x + hb.x && Mathf.Abs(d.y) < ha.y + hb.y;
        }
    }

    /// <summary>An orthographic camera one world unit per 100 screen pixels, centred on the screen.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.tag == "MainCamera") return c; return null; }
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * 100f + Screen.width / 2f, p.y * 100f + Screen.height / 2f, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, p.z); }
    }
}
