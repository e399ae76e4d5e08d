// The scene loader: makes what the game's scene holds and its code does not make (the root object
// "Main" with the game's Main component, the camera with its audio sources, the references that the
// scene hands in as blank placeholders), and reads the start's input commands.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Yandere;

public static class School
{
	public const string SceneName = "School";

	public static void Start()
	{
		EngineHost.RegisterSceneLoader(SceneName, Load);
		EngineHost.LoadScene(SceneName);
		EngineHost.RunFrames(1);
	}

	static void Load()
	{
		GameObject cam = GameObject.Find("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AudioSource>();
		GameObject main = new GameObject("Main");
		main.SetActive(false);
		HandIn(main.AddComponent<Main>());
		main.AddComponent<trump>();
		main.SetActive(true);
	}

	// Fills each scene reference that the code reads and never assigns with a blank placeholder.
	static void HandIn(MonoBehaviour script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(script) != null) continue;
			Type t = f.FieldType;
			if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType()))
			{
				Array a = Array.CreateInstance(t.GetElementType(), Sizes.TryGetValue(f.Name, out int n) ? n : 0);
				for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), f.Name + i), i);
				f.SetValue(script, a);
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			{
				f.SetValue(script, Blank(t, f.Name));
			}
		}
	}

	static readonly System.Collections.Generic.Dictionary<string, int> Sizes = new System.Collections.Generic.Dictionary<string, int>();

	static UnityEngine.Object Blank(Type t, string name)
	{
		if (t == typeof(GameObject)) return new GameObject(name);
		if (typeof(Component).IsAssignableFrom(t)) return new GameObject(name).GetComponent(t);
		UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
		o.name = name;
		return o;
	}

	// Runs one input line; false ends the run.
	public static bool Command(string line, TextWriter output)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1] : "";
		string rest = w.Length > 2 ? w[2] : "";
		switch (w[0])
		{
			case "quit":
				return false;
			case "wait":
				EngineHost.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
				return true;
			case "axis":
				EngineHost.SetAxis(arg, float.Parse(rest, CultureInfo.InvariantCulture));
				return true;
			case "key":
				EngineHost.PressKey(arg);
				break;
			case "click":
			{
				GameObject go = EngineHost.FindAny(arg);
				if (go == null || !go.activeInHierarchy || !EngineHost.Tap(go)) output.WriteLine("cannot tap " + arg);
				break;
			}
			case "type":
			{
				GameObject go = EngineHost.FindAny(arg);
				if (go == null || !EngineHost.Type(go, rest)) output.WriteLine("no input field at " + arg);
				break;
			}
			case "show":
			{
				GameObject go = EngineHost.FindAny(arg);
				output.WriteLine(arg + ": " + (go == null ? "(none)" : EngineHost.ReadText(go)));
				return true;
			}
			default:
				output.WriteLine("unknown command: " + w[0]);
				return true;
		}
		EngineHost.RunFrames(1);
		return true;
	}
}
