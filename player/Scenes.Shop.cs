// The main scene's shop, coin screens, character select and sharing (to be built).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds the shop, the coin screens, character select and the share buttons under
	/// the UI root; called by Hud once the menu and the run's screens exist.</summary>
	static void Shop(HudManagerScript hud, ScoreHandler score, VirtualStoreScript store)
	{
	}
}
