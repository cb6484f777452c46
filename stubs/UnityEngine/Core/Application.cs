// A stand-in for the Unity engine: Application, Debug, Screen, Cursor, Event, RenderSettings and
// Resources. Log lines go to standard output; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;
        // GAME_DATA_PATH if set, else <local application data>/UnityGame
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("GAME_DATA_PATH") is string p && p != ""
                ? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityGame");
        public static void Quit() => Host.QuitRequested = true;
        /// <summary>
        /// Only logs the URL to standard output in this stub, while Unity opens it in the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        /// <summary>
        /// A fixed list of four 60 Hz modes in this stub, while Unity reports the modes the monitor
        /// supports.
        /// </summary>
        public static Resolution[] resolutions => new[] { R(1280, 720), R(1366, 768), R(1600, 900), R(1920, 1080) };
        static Resolution R(int w, int h) => new Resolution { width = w, height = h, refreshRate = 60 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
        internal static void Reset() => SetResolution(1280, 720, true);
        static Screen() => Reset();
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
        internal static void Reset() { lockState = CursorLockMode.None; visible = true; }
    }

    // the current GUI event: the key of each key press that Input.GUIEvents hands to OnGUI
    public class Event
    {
        public KeyCode keyCode;
        public static Event current { get; } = new Event();
    }

    public static class RenderSettings
    {
        public static float fogEndDistance { get; set; } = 300f;
        internal static void Reset() => fogEndDistance = 300f;
    }

    // there is no art: a blank asset of the asked type, named by its path (the same one each time)
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object
        {
            // A path with no asset still gives a blank object in this stub, cached by path and
            // type, while Unity's Resources.Load returns null for it.
            if (!loaded.TryGetValue((path, typeof(T)), out Object o))
                loaded[(path, typeof(T))] = o = typeof(T) == typeof(GameObject) ? Host.CreatePrefab(path) : (Object)Activator.CreateInstance(typeof(T), true);
            o.name = path;
            return (T)o;
        }
        internal static void Reset() => loaded.Clear();
    }
}
