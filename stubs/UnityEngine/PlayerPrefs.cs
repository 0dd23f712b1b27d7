// Stand-in for the Unity engine: saved preferences, kept in a JSON file so that they survive a
// restart. See the README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Saved
        {
            /// <summary>
            /// Ints and strings are kept in separate dictionaries, so one key can hold both, while
            /// in Unity a key holds a single value.
            /// </summary>
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "RacingGame", "playerprefs.json");
        static Saved saved;

        /// <summary>The file the values are kept in, outside the project's tree.</summary>
        public static string Path
        {
            get { return path; }
            set { path = value; saved = null; }
        }

        static Saved Values
        {
            get
            {
                if (saved == null)
                {
                    saved = File.Exists(path) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(path)) : new Saved();
                }
                return saved;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.Strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        /// <summary>
        /// Each set writes the file at once. Unity keeps changes in memory until PlayerPrefs.Save
        /// is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values.Ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values.Strings[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            saved = new Saved();
            Save();
        }

        /// <summary>Every saved key with its value, in the order of the keys.</summary>
        public static SortedDictionary<string, string> All()
        {
            var all = new SortedDictionary<string, string>();
            foreach (var pair in Values.Ints) all[pair.Key] = pair.Value.ToString();
            foreach (var pair in Values.Strings) all[pair.Key] = pair.Value;
            return all;
        }

        static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }
}
