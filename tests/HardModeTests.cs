using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class HardModeTests
{

	/// <summary>A zombie from the pieces' prefab put on the runner's path, as the game's placing would.</summary>
	static string Contact(Game game)
	{
		Object.Instantiate(ZombiePrefab, Runner.position + Runner.forward * 15 - Vector3.up, Runner.rotation * Quaternion.Euler(0, 180, 0));
		return game.Run("wait 0.5");
	}

	[Fact]
	public void HardModeSteersMirroredTurnsCornersItselfAndEndsOnASecondContact()
	{
		using var game = new Game(2, prefs: () => { Game.Returning()(); PlayerPrefs.SetInt("Turn", 6); });
		Assert.True(Movement.gameModeFlag);
		var camera = GameObject.Find("CameraMovePos").transform;
		var mover = GameObject.Find("CameraMover").transform;
		var posObs = GameObject.Find("cameraPosObs").transform;
		Assert.Same(camera, GameObject.Find("Main Camera").transform.parent);
		game.Run("click PlayButton", "wait 3");

		// A left drag raises the lane, a right drag lowers it.
		Assert.Contains("Sound left_move", game.Run("drag 700 900 500 900", "wait 0.4"));
		Assert.Equal(2, Movement.playerLane);
		Assert.Contains("Sound right_move", game.Run("drag 500 900 700 900", "wait 0.4"));
		Assert.Equal(1, Movement.playerLane);

		// The camera stays on the mover, turned to the runner; the mover eases toward cameraPosObs at height 17.
		Assert.Equal(mover.position, camera.position);
		Assert.InRange(Vector3.Angle(camera.forward, Runner.position - camera.position), 0, 3);
		Assert.Equal(17, mover.position.y, 3);
		Assert.InRange(posObs.position.z - mover.position.z, 0.5f, 15);

		// A first contact makes the runner stumble, and so does one more than 5 s later. The game's own
		// obstacles are held off until the corner (PoolingScript.offFlag, as a corner does), so that
		// only these contacts count.
		Pool.offFlag = false;
		Assert.Contains("Sound dragon_voice", Contact(game));
		Assert.Equal(GameState.GameRunning, Handler.gameState);
		game.Run("wait 5");
		Assert.Contains("Sound dragon_voice", Contact(game));
		Assert.Equal(GameState.GameRunning, Handler.gameState);

		// A corner turns without a swipe.
		Assert.False(Movement.lanedirection);
		for (int i = 0; i < 60 * 40 && !Movement.isTurnStarted; i++) Engine.Step();
		Assert.True(Movement.lanedirection);
		Assert.True(Movement.changeRockPosFlag);
		var corner = Engine.SceneObjects().Where(g => g.name.StartsWith("NewCorner")).OrderBy(g => Vector3.Distance(g.transform.position, Runner.position)).First().transform;
		bool right = corner.Find("RTurnCollider") != null;
		var pathPoints = Enumerable.Range(0, 3).Select(i => corner.Find("CameraPos" + i).position).ToArray();
		Assert.Equal(pathPoints, camera.GetComponent<CameraPosSet>().cameraPosVec);
		Engine.Step();
		Assert.False(Movement.changeRockPosFlag);
		var exits = new[] { "Lane02", "Lane12", "Lane22" }.Select(n => corner.Find(n).position.z).ToArray();
		Assert.Equal(new Vector3(exits[0], exits[1], exits[2]), Movement.CenterRockPos);

		// The camera meets the corner's zone: it runs the three points for 2 s with control locked.
		for (int i = 0; i < 60 && !Movement.cameraPosReset; i++) Engine.Step();
		Assert.True(Movement.ControlFlag);
		game.Run("wait 1.9");
		Assert.NotEqual(pathPoints[2], camera.position);
		game.Run("wait 0.2");
		Assert.Equal(pathPoints[2], camera.position);
		Assert.True(Movement.ControlFlag);
		game.Run("wait 0.25");
		Assert.False(Movement.ControlFlag);
		Assert.Equal(mover.position, camera.position);
		Assert.Equal(right ? 90 : 270, Runner.eulerAngles.y, 1);

		// Past the corner a contact is a stumble again; a second within 5 s ends the run, and the
		// mover settles on cameraPosObs at height 17.
		Contact(game);
		Assert.Equal(GameState.GameRunning, Handler.gameState);
		Contact(game);
		Assert.Equal(GameState.GameOver, Handler.gameState);
		game.Run("wait 2");
		Assert.InRange(Vector3.Distance(new Vector3(posObs.position.x, 17, posObs.position.z), mover.position), 0, 0.1f);

		// Restart and Home reload the hard-mode scene.
		Assert.Contains("Scene hardMode loaded", game.Run("click RestartScreenButton"));
		Assert.True(Movement.gameModeFlag);
		string home = game.Run("wait 3", "click PauseButton", "click HomeButton");
		Assert.Contains("Scene hardMode loaded", home);
		Assert.DoesNotContain("Exception", home);
	}
}
