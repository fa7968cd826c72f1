/*
 * Exercises the mission chain and a new player's tutorial in the main scene. Prefs seeds MISSION
 * and TUTORIAL through the Game prefs callback. The first test completes missions 1–10 in order by
 * calling Score's counters, or by buying in the shop, then steps frames until MISSION advances.
 * The tutorial test steps the engine frame by frame. Each frame it records the pieces, prompts and
 * obstacles laid, and lets Steer choose the swipe a player would make.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MissionTests
{
	/// <summary>
	/// Returns a closure rather than setting prefs at once, so Game can apply the values when it
	/// builds the scene.
	/// </summary>
	static System.Action Prefs(int mission, int tutorial) => () => { PlayerPrefs.SetInt("MISSION", mission); PlayerPrefs.SetInt("TUTORIAL", tutorial); };

	[Fact]
	public void MissionsCompleteInTurnAndTheScreenShowsTheNext()
	{
		using var game = new Game(1, prefs: () => { Prefs(0, 1)(); PlayerPrefs.SetInt("COINS", 4500); });
		string screen = game.Run("click MissionButton", "show");
		// With MISSION 0 the screen offers mission 1 with an empty tick box; MISSION counts
		// completed missions.
		Assert.Contains("MissionNoLabel: label \"- 1\"\n  UI Root/MissionHUD/MissionTextLabel: label \"Get 100 coins in one run\"\n  UI Root/MissionHUD/MissionTick: sprite box\n", screen);
		Assert.DoesNotContain("Main_menuHUD", screen);
		game.Run("click MissionBackButton");
		Assert.True(GameObject.Find("Main_menuHUD") && !GameObject.Find("MissionHUD"));
		game.Run("click MissionButton", "click MissionInAppButton");
		Assert.True(GameObject.Find("InAppPurchaseHUD") && !GameObject.Find("MissionHUD"));
		game.Run("click InAppHomeButton");

		Transform Token() => Score.MissionToken.transform;
		float Y(string wait) { game.Run(wait); return Token().localPosition.y; }
		// One mission a check, each from the counter StartMission reads; mission 9's 5000 coins
		// are spent on three magnet upgrades in the shop.
		var steps = new System.Action[] { () => Score.CoinsCollected(100), () => Score.CoinsCollected(400), () => Score.BarricadeJump(10),
			() => Score.LukaHit(10), () => Score.CoinsCollected(1000), () => Score.LukaHit(20), () => Score.BarricadeJump(25),
			() => Score.LukaHit(5), () => game.Run("click PauseButton", "click HomeButton", "wait 0.1", "click ShopButton", "click BuyMagnetButton", "click BuyMagnetButton", "click BuyMagnetButton"),
			() => { game.Run("click ShopHomeButton", "click PlayButton", "wait 2"); Score.CoinsCollected(2000); } };
		game.Run("click PlayButton", "wait 2");
		for (int m = 1; m <= 10; m++)
		{
			steps[m - 1]();
			// mark remembers the transcript length, so the event check reads only output written
			// after this step. The wait loop gives up after about 61 frames.
			int mark = game.Output.Length, frames = 0;
			while (PlayerPrefs.GetInt("MISSION") < m && frames++ <= 60) Engine.Step();
			Assert.Contains($"Flurry: event \"Mission {m} Completed\" timed False", game.Output.Substring(mark));
			Assert.Equal($"Mission {m} Completed", Token().GetChild(0).GetComponent<UILabel>().text);
			// Each completion sets MISSION to m and raises playerSpeed to 60 + 2m; for example, m
			// = 3 gives 66.
			Assert.Equal((m, 60 + 2 * m), (PlayerPrefs.GetInt("MISSION"), Handler.playerSpeed));
			// Only mission 1 checks the token's animation. The token holds at y 413.30 for about
			// 2.9 s, then rises to 530.67 and is deactivated.
			if (m > 1) continue;
			Assert.Contains("UI Root/MissionToken/MissionLabel: label \"Mission 1 Completed\"", game.Run("show"));
			Assert.Equal(413.2969f, Y("wait 1"), 2);
			Assert.Equal(413.2969f, Y("wait 1.9"), 2);
			Assert.Equal(530.6672f, Y("wait 1.1"), 2);
			Assert.False(Token().gameObject.activeSelf);
		}
		// Finishing mission 10 leaves NinthMissionCoin at 0, and no further completion appears
		// afterwards.
		Assert.Equal(0, PlayerPrefs.GetInt("NinthMissionCoin"));
		Assert.DoesNotContain("Completed", game.Run("wait 3"));
	}

	[Fact]
	public void TheLastMissionIsTicked()
	{
		// MISSION 10 means all missions are done, so the last one shows the arrow tick.
		using var game = new Game(1, prefs: Prefs(10, 1));
		string screen = game.Run("click MissionButton", "show");
		Assert.Contains("MissionNoLabel: label \"- 10\"\n  UI Root/MissionHUD/MissionTextLabel: label \"Get 2000 coins\"\n  UI Root/MissionHUD/MissionTick: sprite box-with-arrow", screen);
		// Escape hides the mission screen and brings the menu back.
		game.Run("key escape");
		Assert.True(!GameObject.Find("MissionHUD") && GameObject.Find("Main_menuHUD"));
	}

	[Fact]
	public void ANewPlayersTutorialEndsAfterItsCorner()
	{
		using var game = new Game(1, prefs: Prefs(0, 0));
		var pool = Pool;
		var handler = Handler;
		var move = GameObject.Find("Main Player").GetComponent<PlayerMovement>();
		// N is the pool's pattern counter; it starts at 6 because six pieces are laid before play.
		int N() => pool.GetPatternOccurence;
		var pieces = new List<GameObject>();
		// Appends newly seen root track pieces in order of appearance, so pieces[n - 1] is the nth
		// piece laid.
		void Track() => pieces.AddRange(Engine.SceneObjects().Where(g => g.transform.parent == null && (g.name.StartsWith("Straight") || g.name.StartsWith("NewCorner")) && !pieces.Contains(g)));
		Vector3 Check(int n) => pieces[n - 1].transform.Find("CheckPoint").position;
		Track();
		Assert.Equal(6, N());
		Assert.All(pieces, p => Assert.False(p.transform.Find("StartPoint").GetComponent<Renderer>().enabled));
		var zombies = Engine.SceneObjects().Where(g => g.name == "Zombie(Clone)").Select(g => g.transform.position - Check(6));
		// The three zombies stand on the sixth piece's checkpoint, one per lane, at x -5.5, 0 and
		// 5.5.
		Assert.Equal(new[] { new Vector3(-5.5f, 0, 0), Vector3.zero, new Vector3(5.5f, 0, 0) }, zombies);
		Assert.Equal(new Vector3(0, 5.5f, -60), GameObject.Find("TutorialPrompt(Clone)").transform.position - Check(6));

		game.Run("click PlayButton", "wait 2");
		var buttons = new[] { handler.Roll, handler.Jump, handler.Right, handler.Left };
		// Where each prompt's hand is half a second after the prompt shows.
		var shownAt = new Dictionary<GameObject, float>();
		var hands = new Dictionary<string, Vector3>();

		// The 24th piece restarts the counts before the runner reaches the corner (the 20th piece), so
		// the corner's prompt shows Roll again and the tutorial ends at the 22nd piece of the next round.
		var shown = new List<string>();
		var times = new List<float>();
		var laid = new Dictionary<int, (int, float)[]>();
		int count = 6;
		bool turning = false, atReset = false, cornerPrompt = false;
		var before = new GameObject[0];
		// Runs for at most 5400 frames (90 s at 60 fps) and stops once TUTORIAL is stored or the
		// run is over.
		for (int f = 0; f < 60 * 90 && PlayerPrefs.GetInt("TUTORIAL") == 0 && handler.gameState != GameState.GameOver; f++)
		{
			Engine.Step();
			Track();
			// Logs each button on the frame it becomes active, giving the order in which prompts
			// were shown.
			shown.AddRange(buttons.Where(b => b.activeSelf && !before.Contains(b)).Select(b => b.name));
			foreach (var b in buttons)
				if (!b.activeSelf) shownAt.Remove(b);
				else if (!shownAt.TryAdd(b, Time.time) && Time.time - shownAt[b] >= 0.5f) hands.TryAdd(b.name, b.transform.Find("Hand").localPosition);
			// A time is recorded whenever the number of active prompts changes. Shows and hides
			// alternate, so times[2i + 1] − times[2i] is one prompt's on-screen time, about 1 s.
			if (buttons.Count(b => b.activeSelf) != before.Length) times.Add(Time.time);
			before = buttons.Where(b => b.activeSelf).ToArray();
			// When the counter moves within the first 20 pieces, the active obstacles lying past
			// the newest piece's checkpoint minus 1 are recorded as (pool index, x).
			if (N() != count && pieces.Count < 20)
				laid[N()] = pool._obstaclePoolArr.Select((o, i) => (o, i)).Where(x => x.o.activeSelf && x.o.transform.position.z > Check(pieces.Count).z - 1)
					.Select(x => (x.i, x.o.transform.position.x)).ToArray();
			// On the step from 18 to 19, the corner prompt is looked for 20 ahead of and 5.5 above
			// the 19th piece.
			if (count == 18 && N() == 19) cornerPrompt |= Engine.SceneObjects().Any(g => g.name == "TutorialPrompt(Clone)"
				&& Vector3.Distance(g.transform.position, pieces[18].transform.position + new Vector3(0, 5.5f, 20)) < 0.01f);
			// When the counter wraps from 23 to 0, the trigger count must also reset and lane
			// switching must be off.
			if (N() == 0 && count == 23) atReset = pool.GetTutorialTriggerCount == 0 && !move.lanedirection;
			count = N();
			string act = Steer(move, ref turning);
			if (act != null) game.Run(act);
		}
		Assert.Equal(GameState.GameRunning, handler.gameState);
		Assert.Equal(new[] { (10, -5.5f), (11, 0), (14, 5.5f) }, laid[9]);
		Assert.Equal(new[] { (4, 0f), (9, -5.5f) }, laid[12]);
		Assert.Equal(new[] { (1, 5.5f), (13, 0) }, laid[15]);
		Assert.Equal(new[] { "RollButton", "JumpButton", "RightButton", "LeftButton", "RollButton" }, shown.Take(5));
		Assert.All(Enumerable.Range(0, 4), i => Assert.InRange(times[2 * i + 1] - times[2 * i], 0.99f, 1.06f));
		// Each hand swipes its prompt's way from where it starts.
		Assert.True(hands["RollButton"].y < 100 && hands["JumpButton"].y > 200 && hands["RightButton"].x > -138 && hands["LeftButton"].x < -38);
		Assert.True(cornerPrompt);
		// The first corner is the 20th piece (index 19).
		Assert.Equal((19, "NewCornerL0(Clone)"), (pieces.FindIndex(p => p.name.StartsWith("NewCorner")), pieces[19].name));
		Assert.True(atReset);
		Assert.Equal(22, N());
		Assert.True(move.lanedirection && !pool.tutorialEnabled && !PlaceObstaclesScript.startFlag);
		Assert.Equal(0, pool.FetchEmptyLane + pool.FetchPowerUpOccurence);
	}

	/// <summary>The player: rolls into zombies, jumps what is in the lane, swipes left in a corner's zone.</summary>
	static string Steer(PlayerMovement move, ref bool turning)
	{
		// entered is true only on the frame a turn starts, so the left swipe is sent once per
		// corner.
		bool entered = move.isTurnStarted && !turning;
		turning = move.isTurnStarted;
		if (entered) return "drag 700 900 500 900";
		var t = move.transform;
		// Only zombies and bodies within 3 units sideways and not behind the runner are
		// considered.
		foreach (var g in Engine.SceneObjects().Where(g => g.activeInHierarchy && (g.name == "Zombie(Clone)" || g.name == "Body")))
		{
			var d = g.transform.position - t.position;
			float ahead = Vector3.Dot(d, t.forward);
			if (Mathf.Abs(Vector3.Dot(d, t.right)) > 3 || ahead < 0) continue;
			// A body within 25 ahead is jumped with an upward drag, but only while the runner is
			// near the ground.
			if (g.name == "Body" && ahead < 25 && t.position.y < 1.5f) return "drag 500 900 500 1100";
			// A zombie within 8 ahead is rolled into with a downward drag.
			if (g.name != "Body" && ahead < 8) return "drag 500 900 500 700";
		}
		return null;
	}
}
