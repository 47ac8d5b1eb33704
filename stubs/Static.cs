// Stand-in for Unity (UnityEngine): Time, Debug, Application, PlayerPrefs, Resources,
// RenderSettings and AudioListener. Debug and Application.OpenURL print to the console.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime => Engine.FrameTime;
        /// <summary>
        /// The fixed step here is the frame time and can't be set; Unity's is its own settable
        /// value, 0.02 s by default.
        /// </summary>
        public static float fixedDeltaTime => Engine.FrameTime;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogWarning(object message) => System.Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => System.Console.WriteLine("OpenURL: " + url);

        // The scene is replaced at the end of the frame.
        public static void LoadLevel(string name) => Engine.sceneToLoad = name;
    }

    // Kept in a plain text file, "key value" a line; Path chooses the file.
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        public static string Path
        {
            get => path;
            set { path = value; values = null; }
        }

        /// <summary>
        /// Lines that don't split into exactly two words are dropped, so a key with a space is lost
        /// on reload; Unity accepts such keys.
        /// </summary>
        static Dictionary<string, object> Values => values ??= !File.Exists(path) ? new Dictionary<string, object>() :
            File.ReadAllLines(path).Select(l => l.Split(' ')).Where(p => p.Length == 2).ToDictionary(p => p[0], p =>
                int.TryParse(p[1], out int i) ? i : (object)float.Parse(p[1], CultureInfo.InvariantCulture));

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + " " +
            (p.Value is float f ? f.ToString("0.0######", CultureInfo.InvariantCulture) : p.Value)));
    }

    public static class Resources
    {
        public static Object Load(string name) => Engine.prefabs.TryGetValue(name, out var prefab) ? prefab : null;
    }

    public static class RenderSettings
    {
        public static readonly Material skybox = new Material();
        public static float ambientIntensity;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
