// Stand-in for Unity's PlayerPrefs (not Unity's code): kept in a plain text file, one key=value a
// line, read at first use and written on quit, so a person can read it and set up any state.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string _filePath = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        // Stand-in's own: the file, in the working folder unless set; setting it reads it anew.
        public static string filePath
        {
            get => _filePath;
            set => (_filePath, values) = (value, null);
        }

        static Dictionary<string, string> Values => values ??= File.Exists(_filePath)
            ? File.ReadAllLines(_filePath).Select(l => l.Split('=', 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim())
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => int.TryParse(Values.GetValueOrDefault(key), out var v) ? v : 0;

        public static float GetFloat(string key) =>
            float.TryParse(Values.GetValueOrDefault(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;

        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void DeleteAll() => Values.Clear();

        public static void Save() => File.WriteAllLines(_filePath, Values.Select(p => $"{p.Key}={p.Value}"));
    }
}
