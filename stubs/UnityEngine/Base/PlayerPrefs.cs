// Stand-in for the Unity engine (headless, no rendering): PlayerPrefs, kept as JSON in Application.persistentDataPath/playerprefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		// Loaded on first use, so what one run saves the next run reads.
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return prefs;
			}
		}
		// Read again from the file at the next use, as a new run does.
		internal static void Unload() { prefs = null; }
		public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}
}
