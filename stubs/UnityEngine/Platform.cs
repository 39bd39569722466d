// Stand-in of the Unity engine (UnityEngine): the device: saved preferences, application, screen and input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Kept in unity3d/PlayerPrefs.txt under the user's application data folder, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Backs Unity's device classes with process state, environment variables and a text file.
        /// Preferences hold ints only, the screen size is just stored, and input reflects flags set
        /// from outside.
        /// </summary>
        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlayerPrefs.txt"); }
        }

        static Dictionary<string, int> Read()
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int equals = line.IndexOf('=');
                    int value;
                    if (equals > 0 && int.TryParse(line.Substring(equals + 1), out value))
                    {
                        values[line.Substring(0, equals)] = value;
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Each call rewrites the file at once and GetInt rereads it, while Unity keeps preferences
        /// in memory until they are saved.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, lines);
        }
    }

    public enum SystemLanguage
    {
        Catalan,
        English,
        Spanish
    }

    public static class Application
    {
        /// <summary>Builds the named scene at the end of the frame, after destroying every object.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static void Quit() { Engine.quitRequested = true; }

        public static void OpenURL(string url) { Console.WriteLine("Opening " + url); }

        /// <summary>From LANG: es* Spanish, ca* Catalan, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                return lang.StartsWith("es") ? SystemLanguage.Spanish : lang.StartsWith("ca") ? SystemLanguage.Catalan : SystemLanguage.English;
            }
        }
    }

    public static class Screen
    {
        static int screenWidth = 480, screenHeight = 800;

        public static int width { get { return screenWidth; } }
        public static int height { get { return screenHeight; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            screenWidth = width;
            screenHeight = height;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>What the host set for this frame.</summary>
    public static class Input
    {
        internal static bool tap, escape;

        public static Vector3 acceleration { get; internal set; }
        public static bool GetKeyUp(KeyCode key) { return escape; }
        public static bool GetMouseButtonDown(int button) { return tap && button == 0; }
    }
}
