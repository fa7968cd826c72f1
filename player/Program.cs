// The start: plays the host's part for the game's scripts. It registers the scenes that the
// player builds in code, loads the one asked for (build index 0 by default) and reads one command
// a line from standard input until `quit` or its end.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		string scene = args.Length > 0 ? args[0] : "0";
		Engine.LoadNow(int.TryParse(scene, out int index) ? index : scene);
		Engine.Step();
		string line;
		while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
			if (!Commands.Execute(line)) break;
		PlayerPrefs.Save();
		return 0;
	}
}
