// The main scene's missions and first-run tutorial: the mission screen (CheckMissionScript) that the
// menu's MissionButton opens; the hands that TutorialAnime swipes on the run's Roll, Jump, Right and
// Left prompts, which SetTutorial shows; and the prompt prefabs PoolingScript places on the
// tutorial's segments, each a trigger across the three lanes that the runner passes through.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The mission screen, and the tutorial's hands on the run's prompts; called by Hud once
	/// the menu and the run's screens exist (the prompts are made by PlayHud, after Track).</summary>
	static void Missions(HudManagerScript hud, ScoreHandler score)
	{
		var mission = hud.MissionHUD;
		var check = mission.AddComponent<CheckMissionScript>();
		check.scoreManagerScript = score;
		check.MissionHUD = mission;
		check.Main_menuHUD = hud.Main_menuHUD;
		check.InaAppHud = Named("InAppPurchaseHUD");
		check.MissionNo = Label("MissionNoLabel", mission.transform);
		check.MissionTxt = Label("MissionTextLabel", mission.transform);
		check.Checked = Sprite<UISprite>("MissionTick", mission.transform, "box");
		Button("MissionBackButton", mission.transform, mission, "BackButtonOnMissionClick");
		Button("MissionInAppButton", mission.transform, mission, "InAppBtnClick");
		TutorialHands(hud._gameStateValue);
	}

	/// <summary>The run's Roll, Jump, Right and Left prompts (made inactive by PlayHud): each shows a
	/// hand that TutorialAnime swipes the way its TutorialState says, from LockPos toward MovePos.</summary>
	static void TutorialHands(GameHandler game)
	{
		void Hand(GameObject prompt, string sprite, TutorialState state, Vector3 from, Vector3 to)
		{
			prompt.AddComponent<UISprite>().spriteName = sprite;
			var hand = Sprite<UISprite>("Hand", prompt.transform, "hand").gameObject.AddComponent<TutorialAnime>();
			hand.hundST = state;
			Set(hand, "speed", 100f);
			var lockPos = Make("LockPos", prompt.transform).transform;
			lockPos.localPosition = from;
			var movePos = Make("MovePos", prompt.transform).transform;
			movePos.localPosition = to;
			Set(hand, "LockPos", lockPos);
			Set(hand, "MovePos", movePos);
		}
		Hand(game.Roll, "tutorial_roll", TutorialState.none, new Vector3(-188, 150, 0), new Vector3(-188, 0, 0));
		Hand(game.Jump, "tutorial_jump", TutorialState.Jump, new Vector3(-188, 150, 0), new Vector3(-188, 300, 0));
		Hand(game.Right, "tutorial_right", TutorialState.right, new Vector3(-188, 150, 0), new Vector3(-38, 150, 0));
		Hand(game.Left, "tutorial_left", TutorialState.Left, new Vector3(12, 150, 0), new Vector3(-138, 150, 0));
	}

	/// <summary>The tutorial prompt prefabs PoolingScript instantiates; called by Track.</summary>
	static void Tutorial(PoolingScript pool)
	{
		pool.tutorialPrefab = Prompt("TutorialPrompt");
		pool.tutorial2Prefab = Prompt("TutorialPrompt2");
	}

	/// <summary>A prompt: placed 5.5 above the track, a trigger across the three lanes and down to
	/// the ground, so the runner enters it in any lane, running or jumping.</summary>
	static GameObject Prompt(string name)
	{
		var prompt = Box(name, null, Vector3.zero, new Vector3(2 * HalfWidth, 13, 2), true);
		prompt.AddComponent<SetTutorial>();
		return Engine.MakePrefab(prompt);
	}
}
