// The start: does the host's part of the engine. It loads the school scene through its loader,
// then runs the player loop on the input lines of standard input until they end.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		School.Start();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!School.Command(line, Console.Out)) break;
		}
		return 0;
	}
}
