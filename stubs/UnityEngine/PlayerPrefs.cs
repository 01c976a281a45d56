// Stand-in for the Unity engine: PlayerPrefs, kept in a file so that progress lasts from one run to
// the next. UNITY_PLAYERPREFS names the file, so that a test or a try uses its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Prefs are stored in a file as tab-separated lines of key, type and value. The file is read
    /// into memory once, on first use, and rewritten in full on every Set or DeleteAll, whereas
    /// Unity writes to disk only on Save or on quit.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        internal static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                if (!string.IsNullOrEmpty(path)) return path;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "PlayerPrefs.txt");
            }
        }

        /// <summary>Forgets what is in memory, so that the next read comes from the file.</summary>
        internal static void Reload() { values = null; }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[0]);
                    if (parts[1] == "i") values[key] = int.Parse(parts[2]);
                    else values[key] = Unescape(parts[2]);
                }
                return values;
            }
        }

        private static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values)
                sb.Append(Escape(pair.Key)).Append('\t').Append(pair.Value is int ? "i" : "s").Append('\t')
                  .Append(pair.Value is int i ? i.ToString() : Escape((string)pair.Value)).Append('\n');
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void SetInt(string key, int value) { Values[key] = value; Save(); }

        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }

        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}
