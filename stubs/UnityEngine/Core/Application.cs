// Stand-in for the Unity engine (headless, no rendering): Application, SceneManager/Scene, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	/// <summary>
	/// Numbering differs from Unity's, which begins at Afrikaans.
	/// </summary>
	public enum SystemLanguage { Unknown, English, Japanese, Spanish, Chinese, French, German, Italian, Korean, Portuguese, Russian }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static readonly string[] languageCodes = { "", "en", "ja", "es", "zh", "fr", "de", "it", "ko", "pt", "ru" };

		/// <summary>
		/// Always LinuxPlayer, whatever the host, unlike Unity.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage
		{
			get { return (SystemLanguage)Math.Max(0, Array.IndexOf(languageCodes, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)); }
		}
		/// <summary>
		/// Always a local-area connection, even offline, unlike Unity.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				// Unity derives this folder from company and product names; this stub does not.
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "yandere");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		/// <summary>
		/// Only logs; Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { EngineHost.Quit(); }
		[Obsolete] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		[Obsolete] public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		// Writes a blank image of the screen's size; a relative name goes under persistentDataPath.
		[Obsolete] public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		internal TextAsset(byte[] data) { bytes = data; text = System.Text.Encoding.UTF8.GetString(data); }
		public string text { get; }
		public byte[] bytes { get; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		// A GameObject is a blank prefab named after the path; a TextAsset is read from Resources/<path>.txt|.json|.bytes
		// beside the build; any other asset is a blank instance of the asked type.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			string key = type.FullName + ":" + path;
			if (assets.TryGetValue(key, out Object found) && found) return found;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object asset = null;
			if (type == typeof(Object) || type == typeof(TextAsset))
				foreach (string ext in new[] { ".txt", ".json", ".bytes" })
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file)) { asset = new TextAsset(File.ReadAllBytes(file)); break; }
				}
			// Unity returns null for a missing asset; here only a TextAsset request does, and
			// other types get blank instances.
			if (asset is null && type != typeof(TextAsset))
			{
				if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					var go = new GameObject(name) { isPlaceholder = true };
					go.LeaveScene();
					asset = type == typeof(Object) || type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
				}
				else asset = (Object)(type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
			}
			if (!(asset is null)) { asset.name = name; EngineHost.AssetLoaded?.Invoke(path, asset); }
			return assets[key] = asset;
		}
		/// <summary>
		/// Empty here; Unity unloads assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(EngineHost.sceneNames[sceneBuildIndex]); }
		public static Scene GetActiveScene() { return new Scene { name = EngineHost.activeScene, buildIndex = EngineHost.sceneNames.IndexOf(EngineHost.activeScene) }; }
	}
}
