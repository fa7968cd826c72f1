// What the tests share: each test starts the player afresh on its own PlayerPrefs folder and seed,
// builds the scene with the player's own builders, drives it with the host's commands and reads
// what the game printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string data = Path.Combine(Path.GetTempPath(), "zombierun-test-" + Guid.NewGuid().ToString("N"));

	/// <summary>Starts the player at a scene; prefs sets PlayerPrefs first, as a returning player has them.</summary>
	public Game(object scene, int seed = 1, Action prefs = null)
	{
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		Environment.SetEnvironmentVariable("GAME_SEED", seed.ToString());
		Host.Out = output;
		Host.Online = true;
		Engine.Reset();
		HudManagerScript.retryFlag = HudManagerScript.hideFlag = false;
		PlaceObstaclesScript.startFlag = PlaceObstaclesScript.finishTutorial = false;
		prefs?.Invoke();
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

	public static Transform Runner => GameObject.Find("Main Player").transform;
	public static PlayerMovement Movement => Runner.GetComponent<PlayerMovement>();
	public static GameObject Manager => GameObject.Find("GameManager");
	public static GameHandler Handler => Manager.GetComponent<GameHandler>();
	public static PoolingScript Pool => Manager.GetComponent<PoolingScript>();
	public static ScoreHandler Score => Manager.GetComponent<ScoreHandler>();
	public static ChasingZombie Chaser => GameObject.Find("turtleDragon").GetComponent<ChasingZombie>();
	/// <summary>The clip the runner's character plays.</summary>
	public static string Clip => Runner.Find("Gilr/FoxyGirl_Static").GetComponent<Animation>().Playing;

	/// <summary>A returning player: the tutorial done, steering by the mouse (Touch 1) or touches (0).</summary>
	public static Action Returning(int touch = 1) => () => { PlayerPrefs.SetInt("TUTORIAL", 1); PlayerPrefs.SetInt("Touch", touch); };

	/// <summary>Any scene object so named, shown or hidden.</summary>
	public static GameObject Named(string name) => Engine.SceneObjects().First(g => g.name == name);

	/// <summary>The zombie that the track's pieces place.</summary>
	public static GameObject ZombiePrefab => Pool.GetComponent<InstantiationScript>().MapPlatform[0].MapObj[0].transform.Find("StartPoint").GetComponent<PlaceObstaclesScript>().zombie;

	/// <summary>Puts a thing on the track that distance ahead of the runner, as the pool places it.</summary>
	public static GameObject Ahead(GameObject thing, float distance = 12)
	{
		thing.transform.position = Runner.position + Runner.forward * distance - Vector3.up;
		thing.SetActive(true);
		return thing;
	}

	/// <summary>Runs the runner into two of the pool's drums: a stumble, then the end of the run,
	/// returning on its frame.</summary>
	public void Crash()
	{
		Ahead(Pool._obstaclePoolArr.First(o => o.name == "Drum" && !o.activeSelf));
		Run("wait 0.4");
		Ahead(Pool._obstaclePoolArr.First(o => o.name == "Drum" && !o.activeSelf));
		for (int i = 0; i < 30 && Handler.gameState != GameState.GameOver; i++) Engine.Step();
	}

	public void Dispose()
	{
		Host.Out = Console.Out;
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
