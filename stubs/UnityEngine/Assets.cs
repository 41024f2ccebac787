// Stand-in for the engine's assets and saved settings. The game's art and sounds are missing, so
// Resources.Load gives a blank placeholder of the asked type named after the path's last part, and
// null when no type is given (as for an asset Unity does not hold); it refuses while a component is
// being constructed, as Unity does. PlayerPrefs keeps typed values in memory and writes them to the
// host's prefs file on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(64, 64) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect { get { return new Rect(0, 0, 64, 64); } }
    }

    public class AudioClip : Object { }

    public static class Resources
    {
        public static Object Load(string path) { return null; }

        // As in Unity, a component's constructor and field initializers may not load assets.
        internal static bool constructing;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (constructing) throw new InvalidOperationException("Resources.Load is not allowed while a component is constructed: load " + path + " in Awake or Start");
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        static string file;

        /// <summary>For the host: the prefs file, read now and written on each Save.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[f[0]] = f[1] == "int" ? int.Parse(f[2]) : f[1] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
        }

        /// <summary>For the host: every key with its value.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }
}
