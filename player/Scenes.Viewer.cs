// The viewer scene: the scripts that no other scene carries. TargetRotation's GUI turns a model and
// cross-fades its clips; tete, testMove and MoveTrainEvent move things; EquipItems equips items from
// an InvDatabase; UIViewport fits a second camera to two corners; the main camera carries the image
// effects. Rendering is not rebuilt, so each moving object carries a TextMesh readout for `show`.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Host-side readout, not a game script: writes into its TextMesh what a player would see
	/// of the object (the camera's rect, the equipment, or where it is and how it is turned), so that
	/// `show` prints it.</summary>
	class Readout : MonoBehaviour
	{
		void LateUpdate ()
		{
			GetComponent<TextMesh>().text =
				GetComponent<Camera>() is Camera cam ? $"rect {cam.rect}, orthographicSize {cam.orthographicSize:F2}"
				: GetComponent<InvEquipment>() is InvEquipment eq ? "equipped " + string.Join(", ", eq.equippedItems.Where(i => i != null).Select(i => $"{i.baseItem.name} {i.quality} level {i.itemLevel}"))
				: $"at {transform.position}, turned {transform.eulerAngles}";
		}
	}

	static GameObject Shown(string name, Vector3 position)
	{
		var go = Make(name);
		go.transform.position = position;
		go.AddComponent<TextMesh>();
		go.AddComponent<Readout>();
		return go;
	}

	static void Viewer()
	{
		var camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 1, -10);
		var mainCamera = camera.AddComponent<Camera>();
		camera.AddComponent<SepiaToneEffect>().shader = Shader.Find("Hidden/Sepiatone Effect");
		camera.AddComponent<TwirlEffect>().shader = Shader.Find("Hidden/Twirl Effect");
		camera.AddComponent<VortexEffect>().shader = Shader.Find("Hidden/Vortex Effect");

		// TargetRotation: the model it turns, and the character under it that plays the clips.
		var model = Shown("Model", Vector3.zero);
		var character = Make("Character", model.transform);
		var animation = character.AddComponent<Animation>();
		animation.clips = new[] { "Idle", "Idle02", "Walk", "Run", "Jump", "Attack", "Skill", "Attacked", "Down" }
			.Select(n => new AnimationClip { name = n, length = 1 }).ToArray();
		var rotation = Make("Viewer").AddComponent<TargetRotation>();
		rotation.rotTarget = model;
		rotation.aniTarget = character;

		Shown("tete", new Vector3(3, 0, 0)).AddComponent<tete>();

		var spin = Shown("testMove", new Vector3(-3, 0, 0)).AddComponent<testMove>();
		spin.FlagNo = 2;
		spin.MaxCount = 10;
		spin.fromVec = new Vector3(0, 1, 0);

		// MoveTrainEvent: four points along a line, the spawn point above, and a button that frees the block.
		var train = Shown("Train", new Vector3(-6, 0, 5)).AddComponent<MoveTrainEvent>();
		train.PopObj = Make("PopObj");
		train.PopObj.transform.position = new Vector3(0, 3, 5);
		train.target = new[] { -2f, 2f, 6f, -6f }.Select((x, i) => { var p = Make("Point" + i); p.transform.position = new Vector3(x, 0, 5); return p; }).ToArray();
		var detach = Make("Detach").AddComponent<UIButtonMessage>();
		detach.target = train.gameObject;
		detach.functionName = "DetachChildren";
		var block = Engine.MakePrefab(new GameObject("Block"));
		block.AddComponent<TextMesh>();
		block.AddComponent<Readout>();
		Resources.Registry["Prefabs/Block"] = block;

		// EquipItems: three known items and one unknown ID.
		var database = Make("ItemDatabase").AddComponent<InvDatabase>();
		database.items.Add(new InvBaseItem { id = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 });
		database.items.Add(new InvBaseItem { id = 1, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 5, maxItemLevel = 15 });
		database.items.Add(new InvBaseItem { id = 2, name = "Helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 20, maxItemLevel = 20 });
		var equip = Shown("Equipment", Vector3.zero).AddComponent<EquipItems>();
		equip.itemIDs = new[] { 0, 1, 2, 7 };

		// UIViewport: an orthographic camera fitted to two corners as the main camera sees them.
		var viewport = Make("Viewport Camera");
		viewport.AddComponent<Camera>().orthographic = true;
		var fit = viewport.AddComponent<UIViewport>();
		viewport.AddComponent<TextMesh>();
		viewport.AddComponent<Readout>();
		fit.sourceCamera = mainCamera;
		fit.topLeft = Make("TopLeft").transform;
		fit.topLeft.position = new Vector3(-2, 3, 0);
		fit.bottomRight = Make("BottomRight").transform;
		fit.bottomRight.position = new Vector3(2, -1, 0);
	}
}
