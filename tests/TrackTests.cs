/*
 * Plays the run scene with fixed seeds and returning-player prefs. It checks the pieces laid
 * ahead, turning at a corner by swipe, death at a missed corner, speed scaling with corners taken,
 * what segments place and the clearing of things passed. Pieces finds root-level straight and
 * corner pieces by name. RunToCorner steps frames until the runner's turn window opens. Many
 * checks read or set static state on Movement, Pool and Handler.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class TrackTests
{
	/// <summary>
	/// Only root objects count, so children named alike inside a piece are not taken for pieces.
	/// </summary>
	static GameObject[] Pieces => Engine.SceneObjects()
		.Where(g => g.transform.parent == null && (g.name.StartsWith("Straight") || g.name.StartsWith("NewCorner"))).ToArray();

	/// <summary>A returning player whose corners come every 18 pieces, run until inside the first corner's zone.</summary>
	static GameObject RunToCorner(Game game)
	{
		game.Run("click PlayButton");
		// At most 2400 frames, 40 s at 60 a second, waiting for isTurnStarted to show the runner
		// inside a corner's zone.
		for (int i = 0; i < 60 * 40 && !Movement.isTurnStarted; i++) Engine.Step();
		Assert.True(Movement.isTurnStarted);
		// The corner nearest the runner is taken as the one whose zone it entered.
		return Pieces.Where(p => p.name.StartsWith("NewCorner")).OrderBy(p => Vector3.Distance(p.transform.position, Runner.transform.position)).First();
	}

	/// <summary>
	/// The returning prefs run first, so the Turn value set after them is the one that stands.
	/// </summary>
	static System.Action EarlyCorners => () => { Game.Returning()(); PlayerPrefs.SetInt("Turn", 6); };

	[Fact]
	public void PiecesAreLaidEndToEndAndClearedBehindTheRunner()
	{
		using var game = new Game(1, prefs: Game.Returning());
		var start = Pieces;
		Assert.Equal(6, start.Length);
		// Six pieces lie 100 apart from -102.5, all on x 0.
		Assert.Equal(new[] { -102.5f, -2.5f, 97.5f, 197.5f, 297.5f, 397.5f }, start.Select(p => p.transform.position.z));
		Assert.All(start, p => Assert.Equal(0, p.transform.position.x));
		var first = start[0];
		// By 3.2 s a seventh piece is laid 100 past the last, at 497.5.
		game.Run("click PlayButton", "wait 3.2");
		Assert.Equal(7, Pieces.Length);
		Assert.Equal(497.5f, Pieces.Last().transform.position.z, 1);
		Assert.True(first);
		// The first piece still exists at 3.2 s but is destroyed by 4.7 s; Unity's bool conversion
		// on a GameObject reports destroyed objects as false.
		game.Run("wait 1.5");
		Assert.False(first);
	}

	[Fact]
	public void ASwipeInTheZoneTakesTheCornerAndTheNextPieceIsStraight()
	{
		using var game = new Game(1, seed: 6, prefs: EarlyCorners);
		var corner = RunToCorner(game);
		Assert.False(Pool.offFlag);
		Assert.False(Named("obs").activeSelf);
		// A right-hand corner carries RTurnCollider, so the drag goes 200 pixels right for it and
		// 200 left otherwise.
		bool right = corner.transform.Find("RTurnCollider") != null;
		game.Run(right ? "drag 500 900 700 900" : "drag 700 900 500 900", "wait 0.5");
		Assert.True(Pool.offFlag);
		game.Run("wait 1.6");
		// With one corner taken laneCount is 1, and the runner faces 90 after a right turn or 270
		// after a left one.
		Assert.True(Movement.lanedirection);
		Assert.Equal(1, Movement.laneCount);
		Assert.Equal(right ? 90 : 270, Runner.transform.eulerAngles.y, 1);
		Assert.True(Named("obs").activeSelf);
		// The piece whose position lies within 1 unit of the corner's JoinPoint is the one laid
		// after it.
		var next = Pieces.First(p => Vector3.Distance(p.transform.position, corner.transform.Find("JoinPoint").position) < 1);
		// Past a corner comes set 0, 2 or 3; set 3's pieces place an empty object for a zombie.
		Assert.StartsWith("Straight3_", next.name);
		Assert.Equal("EmptyObs", next.transform.Find("StartPoint").GetComponent<PlaceObstaclesScript>().zombie.name);
	}

	[Fact]
	public void AMissedCornerEndsTheRunAtTheWall()
	{
		using var game = new Game(1, seed: 5, prefs: EarlyCorners);
		RunToCorner(game);
		var state = Handler;
		// Both player states are forced to Ordinary before the runner reaches the wall.
		state.playerState = state.playerStateTwo = PlayerState.Ordinary;
		// 90 frames, 1.5 s, is the limit for reaching the wall and ending the run.
		for (int i = 0; i < 90 && state.gameState != GameState.GameOver; i++) Engine.Step();
		Assert.Equal(GameState.GameOver, state.gameState);
		Assert.Equal("dead_one", Clip);
		// Turn, seeded at 6, reads 7 after this run.
		Assert.Equal(7, PlayerPrefs.GetInt("Turn"));
	}

	[Fact]
	public void SpeedStepsUpWithCornersTaken()
	{
		using var game = new Game(1, prefs: Game.Returning());
		game.Run("click PlayButton", "wait 2");
		// laneCount stands for corners taken. 0.5 s at 60 units a second times the factor gives
		// 30, 36 and 39 units.
		foreach (var (corners, factor) in new[] { (0, 1f), (5, 1.2f), (10, 1.3f) })
		{
			Movement.laneCount = corners;
			float z = Runner.transform.position.z;
			game.Run("wait 0.5");
			// Precision 0 compares after rounding to whole units.
			Assert.Equal(60 * factor * 0.5f, Runner.transform.position.z - z, 0);
		}
	}

	[Fact]
	public void SegmentsPlaceTheirContentWhenSeen()
	{
		using var game = new Game(1, seed: 2, prefs: Game.Returning());
		var pool = Pool;
		game.Run("click PlayButton", "wait 12");
		// After 12 s with seed 2, between 1 and 8 pooled obstacles are out, along with at least
		// one power-up and some coins.
		Assert.InRange(pool._obstaclePoolArr.Count(o => o.activeSelf), 1, 8);
		Assert.Contains(pool._powerUpsPoolArr, p => p.activeSelf);
		Assert.True(pool.FetchEmptyLane >= 5);
		Assert.Contains(Engine.SceneObjects(), g => g.name.StartsWith("Coin(Clone)") && g.activeSelf);

		// With every obstacle out, or every power-up that may be drawn, a placement places nothing.
		foreach (var o in pool._obstaclePoolArr) o.SetActive(true);
		// No inactive obstacle remains, so this call has none to take.
		pool.SelectAndPlaceObstacles(1, Runner.gameObject);
		Handler.playerState = PlayerState.Invincible;
		var powerUps = pool._powerUpsPoolArr;
		// Only indexes 1 to 3 are out; 0 and 4 stay inactive.
		for (int i = 0; i < powerUps.Length; i++) powerUps[i].SetActive(i >= 1 && i <= 3);
		// Placement runs on a background thread with a 5 s join, so a placement that never returns
		// fails the test rather than hanging it.
		var place = new System.Threading.Thread(() => pool.SelectAndPlacePowerUps(Vector3.zero, Quaternion.identity)) { IsBackground = true };
		place.Start();
		Assert.True(place.Join(5000));
		Assert.False(powerUps[0].activeSelf || powerUps[4].activeSelf);
	}

	[Fact]
	public void PassedThingsAreClearedAndZombiesFollowTheirRules()
	{
		using var game = new Game(1, seed: 2, prefs: Game.Returning());
		game.Run("click PlayButton", "wait 2");
		// A zombie is put 5.5 to the side of the runner and 30 ahead.
		var zombie = (GameObject)Object.Instantiate(ZombiePrefab, Runner.transform.position + new Vector3(5.5f, -1, 30), Quaternion.identity);
		var model = zombie.GetComponent<SetZombieTex>().zombieModel.GetComponent<Renderer>();
		game.Run("wait 0.1");
		Assert.StartsWith("zombie_skin", model.material.mainTexture.name);
		game.Run("wait 1");
		// The zombie still exists at 1.1 s and is gone by 2.1 s, after the runner has passed it.
		Assert.True(zombie);
		game.Run("wait 1");
		Assert.False(zombie);

		var pool = Pool;
		var obstacle = pool._obstaclePoolArr.Last(o => !o.activeSelf);
		// An obstacle 20 ahead and off to the side is deactivated within 1 s.
		obstacle.transform.position = Runner.transform.position + new Vector3(-5.5f, -1, 20);
		obstacle.SetActive(true);
		game.Run("wait 1");
		Assert.False(obstacle.activeSelf);
		var body = obstacle.transform.Find("Body").GetComponent<Collider>();
		// A trigger set on Body is turned back off when the obstacle is deactivated.
		body.isTrigger = true;
		obstacle.SetActive(true);
		obstacle.SetActive(false);
		Assert.False(body.isTrigger);

		var a = pool._obstaclePoolArr.First(o => !o.activeSelf);
		a.transform.position = Runner.transform.position + new Vector3(0, -1, 300);
		a.SetActive(true);
		var b = pool._obstaclePoolArr.First(o => !o.activeSelf);
		b.transform.position = a.transform.position;
		b.SetActive(true);
		game.Run("wait 0.1");
		// Of two obstacles on the same spot 300 ahead, at least one is deactivated within 0.1 s.
		Assert.False(a.activeSelf && b.activeSelf);
	}
}
