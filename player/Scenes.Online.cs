// The main scene's online parts: the leaderboard screens and the house-ad banner (to be built).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds the leaderboard screens and the banner under the UI root of the main scene.</summary>
	static void Online(Transform uiRoot)
	{
	}
}
