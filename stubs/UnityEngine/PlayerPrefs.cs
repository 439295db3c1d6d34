// Stand-in for Unity's UnityEngine.PlayerPrefs: keys kept in memory, read from FilePath on first
// use and written there by Save() (a JSON object of key to string value).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string s_FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> s_Values;

        // Changing the path drops what is in memory; the next use reads the new file.
        public static string FilePath
        {
            get { return s_FilePath; }
            set { s_FilePath = value; s_Values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(s_FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_FilePath))
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(s_FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
