// A plain stand-in for Unity: PlayerPrefs kept in a file, and JsonUtility as highscoreTable needs it;
// only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which keeps PlayerPrefs in a per-platform store, this stub writes a JSON file
    /// under LocalApplicationData. On Linux, .NET takes that folder from XDG_DATA_HOME.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;

        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "orienteering", "prefs.json");

        private static Dictionary<string, string> Prefs =>
            prefs ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void DeleteAll() => Prefs.Clear();

        /// <summary>
        /// This is the only place that writes the file. Nothing here saves on quit, whereas Unity
        /// also writes PlayerPrefs when the application quits.
        /// </summary>
        public static void Save() {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }

    /// <summary>
    /// Reads and writes an object's public fields; a list of objects is an array of objects.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) {
            var json = new JsonObject();
            foreach (var field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                json[field.Name] = JsonSerializer.SerializeToNode(field.GetValue(obj), field.FieldType, options);
            return json.ToJsonString();
        }

        public static T FromJson<T>(string json) {
            var obj = Activator.CreateInstance(typeof(T), true);
            var node = json == "" ? new JsonObject() : JsonNode.Parse(json).AsObject();
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                if (node[field.Name] is JsonNode value) field.SetValue(obj, value.Deserialize(field.FieldType, options));
                else if (typeof(IList).IsAssignableFrom(field.FieldType)) field.SetValue(obj, Activator.CreateInstance(field.FieldType));
            }
            return (T)obj;
        }
    }
}
