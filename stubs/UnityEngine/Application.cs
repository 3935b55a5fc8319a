// Stand-in for the engine's application services: data folder, log, screenshots (the renderer is
// not here), JSON and device facts.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate;
        static string dataPath;

        // Settable by the host and tests; made on first use.
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class ScreenCapture
    {
        // No renderer here: nothing is written.
        public static void CaptureScreenshot(string filename) => Debug.Log("screenshot " + filename);
    }

    // Public fields, as the engine's serializer takes them.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
            => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }
}
