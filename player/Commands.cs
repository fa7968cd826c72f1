// The host's commands (DESIGN.md): what a player's finger, keys and phone do, and `show`, which
// prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
	/// <summary>Runs one command line; false for `quit`.</summary>
	public static bool Execute(string line)
	{
		// Splitting on single spaces with empty entries dropped means runs of spaces do not
		// produce empty words, so "  key   Space " gives ["key", "Space"], and a blank line
		// returns true before anything is echoed.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		// The command is echoed before it runs, so the output from each command appears under its
		// own line.
		Host.Print("> " + line.Trim());
		switch (w[0])
		{
			case "quit": return false;
			case "wait": Engine.Run(Num(w[1])); break;
			case "show": Show(); break;
			// The press is handed to Host first and then a single Engine.Step runs, so the scripts
			// see the key during that step.
			case "key": Host.PressKey(Input.KeyFromName(w[1])); Engine.Step(); break;
			// Everything after the command word is joined back with single spaces, so object names
			// that contain spaces still match; doubled spaces in a name collapse to one.
			case "click": Click(string.Join(" ", w.Skip(1))); break;
			// Only the second word is the input's name, so that name cannot contain a space, while
			// the text after it can.
			case "type": Type(w[1], string.Join(" ", w.Skip(2))); break;
			case "center": Center(string.Join(" ", w.Skip(1))); break;
			case "tap":
				Pointer(new Vector2(Num(w[1]), Num(w[2])), TouchPhase.Began);
				Pointer(new Vector2(Num(w[1]), Num(w[2])), TouchPhase.Ended);
				break;
			// A drag is three steps: Began at the first point, then Moved and Ended at the second,
			// each followed by its own Engine.Step.
			case "drag":
				Pointer(new Vector2(Num(w[1]), Num(w[2])), TouchPhase.Began);
				Pointer(new Vector2(Num(w[3]), Num(w[4])), TouchPhase.Moved);
				Pointer(new Vector2(Num(w[3]), Num(w[4])), TouchPhase.Ended);
				break;
			case "background": Engine.BroadcastAll("OnApplicationPause", true); Engine.Step(); break;
			case "foreground": Engine.BroadcastAll("OnApplicationPause", false); Engine.Step(); break;
			// These commands only set the Host flag and take no step; the scripts see the change
			// on the next command that steps.
			case "offline": Host.Online = false; break;
			case "online": Host.Online = true; break;
			default: Host.Print("Unknown command: " + w[0]); break;
		}
		return true;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way whatever the machine's locale is.
	/// </summary>
	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Pointer(Vector2 position, TouchPhase phase)
	{
		Host.Pointer(position, phase);
		Engine.Step();
	}

	static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Host.Print("No active object named " + name); return; }
		// The message is deferred into Engine.PendingInput so that it runs inside the next Step,
		// and DontRequireReceiver lets an object without an OnClick handler take the click
		// silently.
		Engine.PendingInput = () => go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	static void Type(string name, string text)
	{
		UILabel label = GameObject.Find(name)?.GetComponentInChildren<UILabel>();
		if (label == null) { Host.Print("No input named " + name); return; }
		Engine.PendingInput = () => label.text = text;
		Engine.Step();
	}

	/// <summary>Centres the named card in its carousel, as a drag of the carousel would.</summary>
	static void Center(string name)
	{
		GameObject go = GameObject.Find(name);
		// The result is null when the object is missing, has no parent, or its parent lacks a
		// UICenterOnChild, and all three cases print the same message.
		UICenterOnChild carousel = go?.transform.parent?.GetComponent<UICenterOnChild>();
		if (carousel == null) { Host.Print("No carousel card named " + name); return; }
		Engine.PendingInput = () => carousel.CenterOn(go.transform);
		Engine.Step();
	}

	/// <summary>
	/// The path is built recursively from the root down, for example "UI
	/// Root/Main_menuHUD/PlayButton".
	/// </summary>
	static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

	/// <summary>Each active widget with its text, sprite, value or texture; TextMesh texts; each
	/// renderer that the main camera sees, with its position.</summary>
	static void Show()
	{
		Host.Print($"Screen: scene {Application.loadedLevelName} at {Time.time:F2} s");
		foreach (var go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
			foreach (var c in go.GetComponents<Component>())
			{
				// The arms are tried in order and the first match wins, so each component gives at
				// most one line, and one that matches no arm gives null and prints nothing.
				string what = c switch
				{
					UILabel l when l.enabled => $"label \"{l.text}\"",
					UISprite s when s.enabled => $"sprite {s.spriteName}",
					UISlider s when s.enabled => $"slider {s.sliderValue:F2}",
					UITexture t when t.enabled => $"texture {t.mainTexture?.name ?? "none"}",
					TextMesh m => $"text \"{m.text}\"",
					UnityEngine.UI.RawImage i when i.enabled && i.color.a > 0 => $"image {i.texture?.width}x{i.texture?.height} uv ({i.uvRect.x:F2}, {i.uvRect.y:F2})",
					PlayerMovement p => $"runner at {go.transform.position}, lane {p.playerLane}",
					Animation a when a.Playing != null => $"animation {a.Playing}",
					ChasingZombie _ => $"chaser at {go.transform.position}",
					Camera cam when cam.enabled && go.CompareTag("MainCamera") => $"camera at {go.transform.position}",
					TweenPosition _ => $"at ({go.transform.localPosition.x:F2}, {go.transform.localPosition.y:F2}, {go.transform.localPosition.z:F2})",
					Renderer r when r.enabled && r.isVisible => $"seen at {go.transform.position}",
					_ => null,
				};
				if (what != null) Host.Print($"  {Path(go.transform)}: {what}");
			}
	}
}
