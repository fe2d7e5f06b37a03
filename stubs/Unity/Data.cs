// Stands in for Unity's PlayerPrefs, Resources, TextAsset, ScriptableObject and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>Kept in a JSON file of "key": "i:1" / "f:0.5" / "s:text" (saved on every change), or in memory only.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string file;

        static Dictionary<string, object> Data
        {
            get
            {
                if (data == null)
                    UseFile(DefaultFile);
                return data;
            }
        }

        /// <summary>Where Unity keeps them on Linux.</summary>
        public static string DefaultFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DefaultCompany", Application.productName, "prefs");

        public static void UseFile(string path)
        {
            file = path;
            data = new Dictionary<string, object>();
            if (path == null || !File.Exists(path))
                return;
            foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)))
            {
                string v = kv.Value.Substring(2);
                data[kv.Key] = kv.Value[0] == 'i' ? int.Parse(v, CultureInfo.InvariantCulture)
                    : kv.Value[0] == 'f' ? float.Parse(v, CultureInfo.InvariantCulture) : v;
            }
        }

        public static void Save()
        {
            if (file == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonConvert.SerializeObject(Data.ToDictionary(kv => kv.Key,
                kv => (kv.Value is int ? "i:" : kv.Value is float ? "f:" : "s:") + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)), Formatting.Indented));
        }

        static void Set(string key, object value)
        {
            Data[key] = value;
            // Writes the file on every change; Unity keeps changes in memory until Save is called
            // or the application quits.
            Save();
        }

        static T Get<T>(string key, T defaultValue) => Data.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Data.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object, including through a non-public constructor; Unity's
        /// CreateInstance also runs Awake and OnEnable.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    /// <summary>Reads Root: text files as TextAssets, ScriptableObjects filled from path.json; nothing else is found.</summary>
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (!File.Exists(file + ".json"))
                    return null;
                var so = ScriptableObject.CreateInstance(type);
                // Fills the object from Root/path.json, where Unity would load a serialized asset;
                // fields missing from the JSON keep their constructed values.
                JsonConvert.PopulateObject(File.ReadAllText(file + ".json"), so);
                so.name = Path.GetFileName(path);
                return so;
            }
            string found = new[] { ".txt", ".json", ".csv", ".tsv", ".bytes" }.Select(e => file + e).FirstOrDefault(File.Exists);
            if (found == null || !type.IsAssignableFrom(typeof(TextAsset)))
                return null;
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found) };
        }
    }

    /// <summary>A real HTTP GET; it can be yielded in a coroutine until done.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> task;

        public WWW(string url)
        {
            task = client.GetStringAsync(url);
        }

        public bool isDone => task.IsCompleted;
        public string error => task.IsFaulted ? task.Exception.InnerException.Message : task.IsCanceled ? "canceled" : null;
        public string text => task.IsCompletedSuccessfully ? task.Result : "";
    }
}
