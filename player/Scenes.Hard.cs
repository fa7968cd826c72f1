// The hard-mode scene (build index 2): the main scene with PlayerMovement.gameModeFlag set, plus
// what the hard-mode paths read: the camera on CameraMovePos (CameraPosSet), the corners' camera
// path points (SendPlayerPos), CameraMovement's cameraPosObs and the RockPosition marker.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Build index 2: the main scene in hard mode.</summary>
	static void HardModeScene()
	{
		MainScene();
		var player = Named("Main Player");
		var move = player.GetComponent<PlayerMovement>();
		move.gameModeFlag = true;

		// From here the menu's HardModeButton goes back to the main scene.
		Set(Named("HardModeButton").GetComponent<HardModeButton>(), "LoadNum", 1);

		// CameraMovement eases the mover toward cameraPosObs, behind the runner, at height 17.
		Named("cameraPosObs").transform.localPosition = new Vector3(0, 16, -20);

		// The camera rides on CameraMovePos: CameraPosSet holds it on the mover, turned to the runner,
		// and on a corner's "Turn" zone runs it along the corner's three points. Its trigger reaches
		// down from the camera's height to the zone.
		var mover = Named("CameraMover");
		var cameraPos = Box("CameraMovePos", null, mover.transform.position, new Vector3(4, 10, 4), true);
		cameraPos.GetComponent<BoxCollider>().center = new Vector3(0, -12, 0);
		cameraPos.AddComponent<Rigidbody>().isKinematic = true;
		var posSet = cameraPos.AddComponent<CameraPosSet>();
		Set(posSet, "PosObs", mover.transform);
		Set(posSet, "PLM", move);
		posSet.cameraPosVec = new Vector3[3];
		Named("Main Camera").transform.SetParent(cameraPos.transform, false);

		// A rock on the road ahead of the start that keeps to the runner's x.
		var rock = Make("Rock", player.transform);
		rock.AddComponent<RockPosition>();
		rock.AddComponent<MeshRenderer>();

		// The corners' camera path follows the runner's route: in along the approach, over the corner
		// and out along the new heading to where the mover will be, staying inside the "Turn" zone
		// until it leaves it for good.
		foreach (var corner in Named("GameManager").GetComponent<InstantiationScript>().MapPlatform[1].MapObj)
		{
			var t = corner.transform;
			float side = t.Find("RTurnCollider") != null ? 1 : -1;
			t.Find("CameraPos0").localPosition = new Vector3(0, 17, CornerApproach - 15);
			t.Find("CameraPos1").localPosition = new Vector3(0, 17, CornerApproach);
			t.Find("CameraPos2").localPosition = new Vector3(side * PieceLength, 17, CornerApproach);
		}
	}
}
