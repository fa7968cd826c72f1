// The main scene's missions and first-run tutorial (to be built).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The mission screen and token; called by Hud once the menu exists.</summary>
	static void Missions(HudManagerScript hud, ScoreHandler score)
	{
	}

	/// <summary>The tutorial prompt prefabs PoolingScript instantiates; called by Track.</summary>
	static void Tutorial(PoolingScript pool)
	{
		pool.tutorialPrefab = Engine.MakePrefab(Make("TutorialPrompt"));
		pool.tutorial2Prefab = Engine.MakePrefab(Make("TutorialPrompt2"));
	}
}
