// Stand-in for the Unity engine (not Unity's code): logging, time, the app, saved preferences,
// input and resources. Input.BeginTouch/EndTouch/PressKey and Resources.Register are this
// stand-in's own calls, with which the host plays the finger, the back key and the asset folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Writes to standard output; errors are marked.</summary>
    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return true; }
        }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>PERSISTENT_DATA_PATH when set, else a folder under the user's home, kept between launches.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "OneWheel") : path;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open url] " + url);
        }
    }

    /// <summary>Keeps its values for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> s_ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            s_ints[key] = value;
        }
    }

    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended,
    }

    public enum KeyCode
    {
        Escape,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>One finger at most: it begins on one frame, stays, and ends on the frame it is lifted.</summary>
    public static class Input
    {
        private static readonly List<Touch> s_touches = new List<Touch>();
        private static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return s_touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return s_touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_keysDown.Contains(key);
        }

        public static void BeginTouch(Vector2 screenPosition)
        {
            s_touches.Clear();
            s_touches.Add(new Touch { position = screenPosition, phase = TouchPhase.Began });
        }

        public static void EndTouch()
        {
            for (int i = 0; i < s_touches.Count; i++)
            {
                s_touches[i] = new Touch { position = s_touches[i].position, phase = TouchPhase.Ended };
            }
        }

        /// <summary>The key is down for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            s_keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            s_keysDown.Clear();
            s_touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < s_touches.Count; i++)
            {
                s_touches[i] = new Touch { position = s_touches[i].position, phase = TouchPhase.Stationary };
            }
        }

        internal static void Clear()
        {
            s_touches.Clear();
            s_keysDown.Clear();
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        /// <summary>Puts an asset at a resource path (what the project's Resources folder holds).</summary>
        public static void Register(string path, Object asset)
        {
            s_assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            s_assets.TryGetValue(path, out Object asset);
            return asset as T;
        }
    }
}
