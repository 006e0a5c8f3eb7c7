// Stand-in for the game engine's runtime services: scenes, PlayerPrefs, Input, Application, RemoteSettings, Debug, Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Fixed to LinuxPlayer here, while Unity reports the platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class RemoteSettings
    {
        /// <summary>
        /// Always gives the default, while Unity returns the fetched remote value when the key
        /// exists.
        /// </summary>
        public static string GetString(string key, string defaultValue) => defaultValue;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720, where Unity gives the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Key-value store kept in a file (FilePath) so progress survives a restart; no file keeps it in memory only.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string filePath;
        public static string FilePath
        {
            get => filePath;
            set { filePath = value; values = null; }
        }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = filePath != null && File.Exists(filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(filePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }
        static void Save()
        {
            if (filePath == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            File.WriteAllText(filePath, JsonSerializer.Serialize(values));
        }
        public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    /// <summary>The device's input, set by the host.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool fire, fireDown;
        public static Vector3 mousePosition { get; private set; }
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// Only Fire1 is known here and any other name reads false, while Unity throws for a button
        /// not set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && fire;
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fireDown;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !fire) fireDown = true;
            fire = pressed;
        }
        internal static void EndFrame() => fireDown = false;
        internal static void Reset() { axes.Clear(); fire = fireDown = false; mousePosition = Vector3.zero; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; private set; }
        internal void Tick()
        {
            if (progress < 0.9f) { progress = Math.Min(progress + 0.3f, 0.9f); return; }
            if (!allowSceneActivation) return;
            progress = 1f;
            isDone = true;
            Host.pendingAsync = null;
            Host.pendingScene = scene;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = Host.SceneName(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Host.pendingAsync = op;
            return op;
        }
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene.name, buildIndex = Host.activeScene.index };
    }
}
