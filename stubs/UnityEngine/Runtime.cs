// Stand-in for the Unity engine (not rebuilt): log, time, screen, input, preferences, device,
// application and web requests, and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }

        static void Write(LogType type, object message, string stackTrace = null)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Error || type == LogType.Exception) Engine.Errors.Add(text);
            Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
            Application.Raise(text, stackTrace ?? Environment.StackTrace, type);
        }
    }

    /// <summary>
    /// Game time, advanced by the host's frames; realtimeSinceStartup adds the real time since the
    /// current frame began, so work timed inside a frame is measured.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float realtimeSinceStartup { get { return (float)(Engine.time + Engine.frameClock.Elapsed.TotalSeconds); } }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>Keys come from the host's Engine.PressKey, down for one frame.</summary>
    public static class Input
    {
        public static bool GetKeyDown(string name) { return Engine.keysDown.Contains(name); }
        public static bool anyKeyDown { get { return Engine.keysDown.Count > 0; } }
    }

    /// <summary>Kept in one JSON file under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> prefs;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Forget() { prefs = null; }

        static Dictionary<string, JsonElement> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, JsonElement>();
                return prefs;
            }
        }

        static void Set(string key, object value)
        {
            Prefs[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
        }

        static T Get<T>(string key, T defaultValue, JsonValueKind kind)
        {
            return Prefs.TryGetValue(key, out var e) && e.ValueKind == kind ? e.Deserialize<T>() : defaultValue;
        }

        // An int is kept as a one-element array, so that an int and a float of one key stay apart as in Unity.
        public static void SetInt(string key, int value) { Set(key, new[] { value }); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, new[] { defaultValue }, JsonValueKind.Array)[0]; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue, JsonValueKind.Number); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue, JsonValueKind.String); }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
    }

    public static class SystemInfo
    {
        /// <summary>One stable id for this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static string dataPath { get { return Engine.DataPath; } }
        public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }

        internal static void ResetLog() { logMessageReceived = null; }
        internal static void Raise(string text, string stackTrace, LogType type) { logMessageReceived?.Invoke(text, stackTrace, type); }

        public static void OpenURL(string url)
        {
            Engine.OpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        /// <summary>Sends OnApplicationQuit to every script, then the host stops.</summary>
        public static void Quit()
        {
            foreach (var go in new List<GameObject>(Engine.LiveObjects()))
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour && c.awoken) Engine.Call(c, "OnApplicationQuit");
            Engine.QuitRequested = true;
        }

        /// <summary>The renderer is not rebuilt: writes a blank PNG placeholder.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.BlankPng);
        }
    }

    /// <summary>file:// reads the file; http(s):// makes the real request.</summary>
    public class WWW : IDisposable
    {
        readonly Task<byte[]> load;
        static readonly HttpClient client = new HttpClient();

        public WWW(string url)
        {
            this.url = url;
            try { load = url.StartsWith("file://") ? Task.FromResult(File.ReadAllBytes(url.Substring(7))) : client.GetByteArrayAsync(url); }
            catch (Exception e) { load = Task.FromException<byte[]>(e); }
        }

        public string url { get; private set; }
        public bool isDone { get { return load.IsCompleted; } }
        public byte[] bytes { get { return load.IsCompletedSuccessfully ? load.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return new Texture2D(); } }
        /// <summary>Holds nothing native, so there is nothing to release.</summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene the host registered.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
