// Stand-in for Unity's value types, static services and simple components (not a rebuild): only
// the members that the game's scripts call. Time, Screen, Application and Debug.isDebugBuild are
// settable so the host can play the device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public enum WrapMode { Default, Once, Loop, ClampForever }

    public class AnimationCurve
    {
        private readonly Keyframe[] keys;

        public WrapMode preWrapMode;
        public WrapMode postWrapMode;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys.OrderBy(k => k.time).ToArray();
        }

        /// <summary>
        /// Linear between keys; outside them the end value holds, unless that side loops.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0;
            Keyframe first = keys[0];
            Keyframe last = keys[keys.Length - 1];
            float length = last.time - first.time;
            bool loops = time < first.time ? preWrapMode == WrapMode.Loop : postWrapMode == WrapMode.Loop;
            if (loops && length > 0)
                time = first.time + (float)(((time - first.time) % length + length) % length);
            if (time <= first.time)
                return first.value;
            if (time >= last.time)
                return last.value;
            int next = Array.FindIndex(keys, k => k.time > time);
            Keyframe from = keys[next - 1];
            Keyframe to = keys[next];
            // The interpolation is linear, unlike Unity, which follows the keys' tangents.
            return Mathf.Lerp(from.value, to.value, (time - from.time) / (to.time - from.time));
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static float value { get { return (float)generator.NextDouble(); } }

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float Range(float min, float max)
        {
            return min + value * (max - min);
        }

        /// <summary>
        /// The maximum is exclusive, and equal bounds give the minimum.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0f, 1f);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild;

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android, tvOS }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void Quit()
        {
            // This only logs, unlike Unity, which closes the player.
            Debug.Log("Application quit");
        }

        public static void OpenURL(string url)
        {
            // This only logs, unlike Unity, which opens the URL.
            Debug.Log("Open URL: " + url);
        }
    }

    /// <summary>
    /// Kept in memory for the run of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Does nothing, unlike Unity, which writes the preferences to storage.
        /// </summary>
        public static void Save() { }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }
    }

    public enum KeyCode { Space, Return, Escape }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void Press(KeyCode key) { pressed.Add(key); }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame() { down.Clear(); }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    public class MeshRenderer : Component { }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            // This only logs; no sound plays, unlike Unity.
            Debug.Log("Audio: " + name + " plays");
        }
    }
}
