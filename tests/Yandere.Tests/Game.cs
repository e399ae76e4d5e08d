// Starts the game as the start does (its scene loader, its input commands), in a data folder of the test's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	public readonly StringWriter Out = new StringWriter();
	public readonly List<string> Log = new List<string>();
	public readonly string DataPath;

	// A new run; pass the DataPath of an earlier run to read what it saved.
	public Game(string dataPath = null)
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "yandere-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
		EngineHost.Reset();
		EngineHost.LogMessage += Log.Add;
		School.Start();
	}

	public Game Do(params string[] lines)
	{
		foreach (string line in lines) School.Command(line, Out);
		return this;
	}

	public string Show(string path)
	{
		StringWriter w = new StringWriter();
		School.Command("show " + path, w);
		return w.ToString().Substring(path.Length + 2).TrimEnd();
	}

	// Runs the game in a process culture (the game picks its language from it), then restores it.
	public static void InCulture(string name, Action a)
	{
		CultureInfo old = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(name);
		try { a(); } finally { CultureInfo.CurrentUICulture = old; }
	}

	public static T Find<T>(string path) where T : Component { return EngineHost.FindAny(path).GetComponent<T>(); }

	public void Dispose() { EngineHost.LogMessage -= Log.Add; }
}
