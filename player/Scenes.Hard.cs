// The hard-mode scene (build index 2): the main scene with PlayerMovement.gameModeFlag set, plus
// what the hard-mode paths read (to be built).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Build index 2: the main scene in hard mode.</summary>
	static void HardModeScene()
	{
		MainScene();
	}
}
