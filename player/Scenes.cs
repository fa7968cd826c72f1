// The scenes, built in code since engine scenes are not written: each builder makes the objects,
// names, tags, children and serialized fields that the scripts look up or read. Missing art is
// blank: 1x1 textures, clips with a name and a length.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.Scenes.Clear();
		Engine.Scenes.Add(("splash", Splash));
		Engine.Scenes.Add(("templeRun", MainScene));
		Engine.Scenes.Add(("hardMode", HardModeScene));
		Engine.Scenes.Add(("loader", Loader));
		Engine.Scenes.Add(("viewer", Viewer));
	}

	static GameObject Make(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>The scene object so named, active or not (builders use it to wire each other's parts).</summary>
	static GameObject Named(string name) => System.Linq.Enumerable.FirstOrDefault(Engine.SceneObjects(), g => g.name == name);

	static Texture2D Blank(string name) => new Texture2D(1, 1) { name = name };

	/// <summary>Build index 0: the splash shows two textures, a second each, then loads the game.</summary>
	static void Splash()
	{
		var splash = Make("Splash").AddComponent<SplashScript>();
		splash.splashGo = Make("splashGo");
		splash.splashGo.AddComponent<UITexture>();
		splash.tex = new[] { Blank("splash_logo"), Blank("splash_title") };
	}

	/// <summary>The loader: Sceneload loads build index 1 after a second.</summary>
	static void Loader()
	{
		Make("Loader").AddComponent<Sceneload>();
	}

}
