// Stand-in for the Unity engine (not available here): saved settings, in a file beside the data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static string FilePath => Path.TrimEndingDirectorySeparator(Engine.DataPath) + ".prefs";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            return Values.GetValueOrDefault(key, "");
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key)
        {
            // Ints share the string store, so numeric strings read as ints, unlike Unity.
            return int.TryParse(GetString(key), out int i) ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        /// <summary>
        /// Only this writes to disk; Unity also saves on quit.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
