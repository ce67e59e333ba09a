// Stand-in for the Unity engine's runtime services: time, input fed by the host, saved preferences,
// resources, application, screen, device and log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        // Scaled by timeScale, as are the waits and tweens that use it.
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static bool down;
        static bool held;
        static bool up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        /// <summary>
        /// Only button 0 is tracked, so other buttons, which Unity reports, always read false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static Touch GetTouch(int index) { return touches[index]; }

        // Host side: the state of the left mouse button for the next frame.
        public static void SetMouse(bool pressed, Vector3 position)
        {
            down |= pressed && !held;
            up |= !pressed && held;
            held = pressed;
            mousePosition = position;
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            touches.Add(new Touch { phase = phase, position = position });
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
            keys.Clear();
            touches.Clear();
        }
    }

    // Kept in a file under persistentDataPath; Save writes it.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        public static bool HasKey(string key)
        {
            return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int _value;
            return Data.Ints.TryGetValue(key, out _value) ? _value : 0;
        }

        public static string GetString(string key)
        {
            string _value;
            return Data.Strings.TryGetValue(key, out _value) ? _value : string.Empty;
        }

        public static void SetInt(string key, int value)
        {
            Data.Strings.Remove(key);
            Data.Ints[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Data.Ints.Remove(key);
            Data.Strings[key] = value;
        }

        /// <summary>
        /// The file is written only here: Unity also saves on quit, but in this stub any changes
        /// not saved are lost when the program ends.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        // Drops what is unsaved, so the next read comes from the file.
        internal static void Reload()
        {
            store = null;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads the copied Resources folder beside the program; the path has no extension.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored: this stub returns a TextAsset or null whatever type is
            // asked for, whereas Unity loads an asset of the given type.
            foreach (string _ext in new[] { ".json", ".txt", ".bytes" })
            {
                string _file = Path.Combine(AppContext.BaseDirectory, "Resources", path + _ext);
                if (File.Exists(_file))
                {
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(_file) };
                }
            }
            return null;
        }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");

        public static string identifier = "com.example.basketball";

        // Host side may point it elsewhere; the folder is made when asked for.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void OpenURL(string url)
        {
            // Prints the address instead of opening it, as Unity would.
            Console.WriteLine("Open URL: " + url);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, where Unity reports the real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return "device-" + Environment.MachineName; }
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();

        public static void Log(object message) { Write(message); }
        /// <summary>
        /// Errors and warnings go out as plain console lines with no level, unlike Unity, which
        /// marks them as errors and warnings.
        /// </summary>
        public static void LogError(object message) { Write(message); }
        public static void LogWarning(object message) { Write(message); }
        public static void LogWarning(object message, Object context) { Write(message); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }

        static void Write(object message)
        {
            if (unityLogger.logEnabled)
            {
                Console.WriteLine(message);
            }
        }
    }
}
