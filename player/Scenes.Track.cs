// The main scene's track: the piece prefabs InstantiationScript lays (MapPlatform sets 0, 2 and 3
// straight, set 1 corners; three variants each) and the pools PoolingScript fills (obstacles with
// their parents, coins, coin patterns, power-ups, zombies and the tutorial prompts).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// All in track units along a piece's local axes. PieceLength is a straight's run along z.
	/// CornerApproach is the z on which a corner's side arm is centred. CornerArm is that arm's run
	/// sideways. HalfWidth is half of the 17-wide road.
	/// </summary>
	const float PieceLength = 100, CornerApproach = 60, CornerArm = 40, HalfWidth = 8.5f;

	/// <summary>
	/// Fills InstantiationScript's four piece sets and PoolingScript's pools. One zombie prefab is
	/// made first and shared by every piece's PlaceObstaclesScript and by set 3's monster sets. The
	/// scene must already hold an object named obs: Named returns null when none matches, and
	/// obs.transform would then throw.
	/// </summary>
	static void Track(PoolingScript pool, InstantiationScript track)
	{
		var zombie = Zombie();
		track.MapPlatform = new MapObject[4];
		for (int set = 0; set < 4; set++)
		{
			track.MapPlatform[set] = new MapObject { name = "Set" + set, MapObj = new GameObject[3] };
			// Set 1 holds corners, with variant 1 turning right and variants 0 and 2 turning left
			// (NewCornerL0, NewCornerR1, NewCornerL2). The other sets hold straights named
			// Straight<set>_<variant>.
			for (int variant = 0; variant < 3; variant++)
				track.MapPlatform[set].MapObj[variant] = set == 1
					? Corner("NewCorner" + (variant == 1 ? "R" : "L") + variant, variant == 1, zombie)
					: Straight("Straight" + set + "_" + variant, zombie);
		}
		// Set 3's segments place an empty object where the others place a zombie.
		var empty = Engine.MakePrefab(Make("EmptyObs"));
		foreach (var piece in track.MapPlatform[3].MapObj)
		{
			// Set 3's pieces are straights, so Piece has already given each of them a StartPoint
			// to find.
			var monsters = piece.transform.Find("StartPoint").gameObject.AddComponent<TutorialMonsterSet>();
			Set(monsters, "emptyObs", empty);
			Set(monsters, "monsterObs", zombie);
		}

		var obs = Named("obs");
		// Obstacle picks the kind from index % 3, so the thirty are ten each of Drum,
		// BarricadeSmall_1 and Stone.
		pool._obstaclePoolArr = Enumerable.Range(0, 30).Select(i => Obstacle(i, obs.transform)).ToArray();
		pool._coinsToCreateInPool = 60;
		pool._coinPrefab = Engine.MakePrefab(Coin("Coin", "Coins"));
		// The patterns are built inactive in the scene, not made into prefabs like the single
		// coin.
		pool.coinPatternArr = Enumerable.Range(0, 4).Select(i => CoinPattern("CoinPattern" + i)).ToArray();
		string[] kinds = { "Shield", "Magnet", "Multiplier", "CoinDouble", "Sprinter" };
		pool._powerUpsPoolArr = kinds.Select(k =>
		{
			// Each power-up is tagged with its own kind name, which is also the prefix of its
			// object name.
			var p = Box(k + "PowerUp", null, Vector3.zero, new Vector3(2, 2, 2), true, k);
			p.AddComponent<MeshRenderer>();
			p.SetActive(false);
			return p;
		}).ToArray();
		pool._middleTree = Panel("MiddleTree", null, false);
		pool.lukaPoolArr = new GameObject[0];
		Tutorial(pool);
	}

	/// <summary>A piece's common parts: the solid ground, the StartPoint that places its content
	/// when it comes into view, and the DestroyPoint at the far end.</summary>
	static GameObject Piece(string name, GameObject zombie, Vector3 groundCenter, Vector3 groundSize)
	{
		var piece = Make(name);
		Box("Ground", piece.transform, groundCenter, groundSize, false);
		var start = Make("StartPoint", piece.transform);
		start.AddComponent<MeshRenderer>();
		var place = start.AddComponent<PlaceObstaclesScript>();
		place._checkPoint = Make("CheckPoint", piece.transform);
		// Default CheckPoint at z 35; Straight moves it to the middle of the piece, while corners
		// keep it here.
		place._checkPoint.transform.localPosition = new Vector3(0, 0, 35);
		place.zombie = zombie;
		return piece;
	}

	static GameObject Straight(string name, GameObject zombie)
	{
		// The ground's centre sits 0.5 down, so its 1-high top is at y 0; it spans z 0 to 100
		// across the full width.
		var piece = Piece(name, zombie, new Vector3(0, -0.5f, PieceLength / 2), new Vector3(2 * HalfWidth, 1, PieceLength));
		piece.transform.Find("CheckPoint").localPosition = new Vector3(0, 0, PieceLength / 2);
		Make("JoinPoint", piece.transform).transform.localPosition = new Vector3(0, 0, PieceLength);
		// DestroyPoint is a 10-high slab across the road at z 100, the same far end as JoinPoint.
		Box("DestroyPoint", piece.transform, new Vector3(0, 2, PieceLength), new Vector3(2 * HalfWidth, 10, 1), true, "DestroyPoint");
		return Engine.MakePrefab(piece);
	}

	/// <summary>A corner: the runner comes in along +z and leaves along +x (right) or -x (left).
	/// Lane N turns at TurnN1 toward LaneN2, where TurnN2 sets it on the new heading.</summary>
	static GameObject Corner(string name, bool right, GameObject zombie)
	{
		float side = right ? 1 : -1;
		// The approach ground runs from z 0 to 68.5 (CornerApproach + HalfWidth), so its far edge
		// lines up with the far side of the 17-deep arm centred on z 60.
		var piece = Piece(name, zombie, new Vector3(0, -0.5f, (CornerApproach + HalfWidth) / 2), new Vector3(2 * HalfWidth, 1, CornerApproach + HalfWidth));
		var t = piece.transform;
		// The arm starts at the road's edge, x = side * 8.5, and reaches side * 48.5.
		Box("ArmGround", t, new Vector3(side * (HalfWidth + CornerArm / 2), -0.5f, CornerApproach), new Vector3(CornerArm, 1, 2 * HalfWidth), false);
		// The turn zone covers z 30 to 68.5 across the road: it is 30 + HalfWidth deep and centred
		// at 49.25.
		var zone = Box(right ? "RTurnCollider" : "LTurnCollider", t, new Vector3(0, 2, CornerApproach - 15 + HalfWidth / 2), new Vector3(2 * HalfWidth, 10, 30 + HalfWidth), true, "Turn");
		zone.AddComponent<DestroyTurnZombie>();
		Quaternion heading = Quaternion.Euler(0, 90 * side, 0);
		for (int lane = 0; lane < 3; lane++)
		{
			float x = -5.5f + 5.5f * lane;
			// Each lane turns where its new lane lies, so it keeps its left-right place. Turning
			// right (side 1), lane 0 at x -5.5 turns at z 65.5, lane 1 at z 60 and lane 2 at z
			// 54.5. Turning left reverses that order.
			float z = CornerApproach - side * x;
			// TurnN1 sits 2 short of that z; LaneN2 and TurnN2 sit 3 further along the new
			// heading.
			var turn = Box("Turn" + lane + "1", t, new Vector3(x, 1, z - 2), new Vector3(3, 4, 2), true, "Turn" + lane + "1");
			turn.transform.localRotation = heading;
			var exit = Make("Lane" + lane + "2", t);
			exit.transform.localPosition = new Vector3(x + side * 3, 0, z);
			var snap = Box("Turn" + lane + "2", t, new Vector3(x + side * 3, 1, z), new Vector3(3, 4, 3), true, "Turn" + lane + "2");
			snap.transform.localRotation = heading;
		}
		// A solid wall at z 69, just past the approach ground's far edge at 68.5.
		Box("LCollider", t, new Vector3(0, 2, CornerApproach + HalfWidth + 0.5f), new Vector3(2 * HalfWidth, 10, 1), false, "LCollider");
		var send = t.gameObject.AddComponent<SendPlayerPos>();
		// Looked up by the names the lane loop gave, so this must come after it; the array is in
		// lane order 0, 1, 2.
		Set(send, "turnObs", new[] { t.Find("Lane02").gameObject, t.Find("Lane12").gameObject, t.Find("Lane22").gameObject });
		// The three CameraPos children are left at the piece's origin.
		Set(send, "cameraPosObs", Enumerable.Range(0, 3).Select(i => Make("CameraPos" + i, t).transform).ToArray());
		var join = Make("JoinPoint", t);
		// JoinPoint and DestroyPoint sit at the arm's far end, x = side * 48.5, turned to the new
		// heading.
		join.transform.localPosition = new Vector3(side * (HalfWidth + CornerArm), 0, CornerApproach);
		join.transform.localRotation = heading;
		var destroy = Box("DestroyPoint", t, new Vector3(side * (HalfWidth + CornerArm), 2, CornerApproach), new Vector3(2 * HalfWidth, 10, 1), true, "DestroyPoint");
		destroy.transform.localRotation = heading;
		return Engine.MakePrefab(piece);
	}

	/// <summary>An obstacle group: its parent's name says what it is, its child the solid collider.</summary>
	static GameObject Obstacle(int index, Transform parent)
	{
		string[] names = { "Drum", "BarricadeSmall_1", "Stone" };
		var group = Make(names[index % 3], parent);
		// Kinematic, so physics does not move the group.
		group.AddComponent<Rigidbody>().isKinematic = true;
		var body = Box("Body", group.transform, new Vector3(0, 1, 0), new Vector3(4, 2, 2), false, "Obstacles");
		body.AddComponent<MeshRenderer>();
		body.AddComponent<SlidingObstacleTriggerScript>();
		Box("Check", group.transform, new Vector3(0, 1, 0), new Vector3(4, 2, 2), true).AddComponent<ObjectCheack>();
		// Only BarricadeSmall_1 (index % 3 == 1) gets a RollObs box; the other two kinds get
		// JumpObs. Either box spans y 3 to 7, above the 2-high body.
		Box(index % 3 == 1 ? "RollCount" : "JumpCount", group.transform, new Vector3(0, 5, 0), new Vector3(4, 4, 2), true, index % 3 == 1 ? "RollObs" : "JumpObs");
		group.SetActive(false);
		return group;
	}

	static GameObject Coin(string name, string tag)
	{
		var coin = Box(name, null, Vector3.zero, new Vector3(1.5f, 1.5f, 1.5f), true, tag);
		coin.AddComponent<MeshRenderer>();
		coin.AddComponent<CoinsBehaviour>();
		return coin;
	}

	static GameObject CoinPattern(string name)
	{
		var pattern = Make(name);
		for (int i = 0; i < 5; i++)
		{
			var coin = Coin("CoinPat" + i, "CoinPat");
			coin.transform.SetParent(pattern.transform, false);
			// Heights for i 0 to 4 are 1, 2, 3, 2, 1, and z runs from -8 to 8 in steps of 4. This
			// makes an arc peaking at the middle coin, all inside the ObsPattern box's z range of
			// -10 to 10.
			coin.transform.localPosition = new Vector3(0, 1 + (i == 2 ? 2 : i % 2), 4 * i - 8);
		}
		// PlayerRange hides a passed pattern through this trigger.
		Box("ObsPattern", pattern.transform, new Vector3(0, 1, 0), new Vector3(4, 4, 20), true, "ObsPattern");
		pattern.SetActive(false);
		return pattern;
	}

	static GameObject Zombie()
	{
		var zombie = Box("Zombie", null, Vector3.zero, new Vector3(2, 3, 2), false, "Zombie");
		// The 3-high collider's centre is lifted to 1.5, so it stands on the pivot from y 0 to 3.
		zombie.GetComponent<BoxCollider>().center = new Vector3(0, 1.5f, 0);
		zombie.AddComponent<MeshRenderer>();
		zombie.AddComponent<Rigidbody>();
		var tex = zombie.AddComponent<SetZombieTex>();
		tex.zombieModel = Make("ZombieModel", zombie.transform);
		tex.zombieModel.AddComponent<SkinnedMeshRenderer>();
		// Three blank 1x1 skins, zombie_skin0 to zombie_skin2.
		tex.zombieTex = new[] { Blank("zombie_skin0"), Blank("zombie_skin1"), Blank("zombie_skin2") };
		return Engine.MakePrefab(zombie);
	}
}
