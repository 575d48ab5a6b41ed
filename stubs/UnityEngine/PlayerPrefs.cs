// Stand-in for the Unity engine (PlayerPrefs). Not Unity itself: keys are kept in a text file,
// one "type<TAB>key<TAB>value" line each (i/f/s, with \t \n \r \\ escaped), in PlayerPrefs.Folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.txt";
        static string folder;
        static Dictionary<string, (char type, string value)> data;
        internal static bool dirty;

        static string DefaultFolder()
        {
            var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return string.IsNullOrEmpty(local) ? Directory.GetCurrentDirectory() : Path.Combine(local, "FootLOL");
        }
        // Host API: where the file lives; setting it (re)loads from that folder.
        public static string Folder
        {
            get => folder ?? (folder = DefaultFolder());
            // Folder and FilePath are not part of Unity's PlayerPrefs. Setting Folder here also
            // drops any unsaved values, because dirty is cleared and the dictionary is rebuilt
            // from the file.
            set { folder = value; data = null; dirty = false; Load(); }
        }
        public static string FilePath => Path.Combine(Folder, FileName);

        static Dictionary<string, (char type, string value)> Data { get { if (data == null) Load(); return data; } }
        static void Load()
        {
            data = new Dictionary<string, (char type, string value)>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                var p = line.Split('\t');
                if (p.Length == 3 && p[0].Length == 1) data[Unescape(p[1])] = (p[0][0], Unescape(p[2]));
            }
        }
        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            var sb = new StringBuilder();
            foreach (var kv in Data) sb.Append(kv.Value.type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
            dirty = false;
        }
        /// <summary>
        /// Unity writes PlayerPrefs to disk by itself when the application quits. This stub writes
        /// only when Save or AutoSave is called, and AutoSave writes only after a Set or DeleteAll
        /// has changed a value.
        /// </summary>
        internal static void AutoSave() { if (dirty) Save(); }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, char type, string value)
        {
            if (Data.TryGetValue(key, out var e) && e.type == type && e.value == value) return;
            Data[key] = (type, value); dirty = true;
        }
        static bool Get(string key, char type, out string value)
        {
            value = null;
            if (!Data.TryGetValue(key, out var e) || e.type != type) return false;
            value = e.value; return true;
        }

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, 'i', out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, 'f', out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, 's', out var v) ? v : defaultValue;
        public static void DeleteAll() { Data.Clear(); dirty = true; }
    }
}
