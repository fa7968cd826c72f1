// What the tests share: each test starts the player afresh on its own PlayerPrefs folder and seed,
// builds the scene with the player's own builders, drives it with the host's commands and reads
// what the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string data = Path.Combine(Path.GetTempPath(), "zombierun-test-" + Guid.NewGuid().ToString("N"));

	public Game(object scene, int seed = 1)
	{
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		Environment.SetEnvironmentVariable("GAME_SEED", seed.ToString());
		Host.Out = output;
		Host.Online = true;
		Engine.Reset();
		Scenes.Register();
		Engine.LoadNow(scene);
		Engine.Step();
	}

	/// <summary>Runs host commands, one a line, and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (var c in commands) Commands.Execute(c);
		return output.ToString().Substring(start);
	}

	public string Output => output.ToString();

	public void Dispose()
	{
		Host.Out = Console.Out;
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
