// The viewer scene: the scripts that no other scene carries (to be built).
using UnityEngine;

public static partial class Scenes
{
	static void Viewer()
	{
	}
}
