// Stand-in for Unity's static services (not Unity's code): time, saved prefs, scenes, screen, input, log and
// ray casts. There is no device: prefs stay in memory and an address to open is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        /// <summary>Scaled time since the start.</summary>
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static bool runInBackground;
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName => Engine.scenes[loadedLevel].name;

        public static void LoadLevel(string name) => LoadLevel(Engine.scenes.FindIndex(s => s.name == name));

        /// <summary>Destroys what DontDestroyOnLoad did not keep, then builds the scene at that build index.</summary>
        public static void LoadLevel(int index)
        {
            foreach (GameObject go in GameObject.all.Where(g => !g.kept).ToArray())
                Object.Destroy(go);
            loadedLevel = index;
            Engine.scenes[index].build();
        }

        public static void Quit() => Engine.quit = true;
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
    }

    public static class Screen
    {
        public static int width = 1280, height = 720, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Escape, Home, Menu }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider the ray meets; a capsule counts as a sphere of its radius.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            direction = direction * (1 / direction.magnitude);
            foreach (CapsuleCollider c in Object.FindObjectsOfType<CapsuleCollider>().Where(c => c.enabled))
            {
                Vector3 to = c.transform.position - origin;
                float along = Vector3.Dot(to, direction), aside = Vector3.Dot(to, to) - along * along;
                float distance = along - MathF.Sqrt(c.radius * c.radius - aside);
                if (distance >= 0 && (hitInfo.transform == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { transform = c.transform, distance = distance };
            }
            return hitInfo.transform != null;
        }
    }
}
