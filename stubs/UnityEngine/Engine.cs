// Stand-in for the rest of UnityEngine: time, screen, input, debug output, application, resources,
// device info and the plain render/physics components (values kept, nothing drawn or simulated).
using System;
using System.Collections.Generic;
using System.IO;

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
    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider { }
    public class Animation : Behaviour
    {
        public int playCount;
        public bool Play() { playCount++; return true; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    /// <summary>No physics is simulated: rays hit nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return false; }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) { return new RaycastHit[0]; }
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
