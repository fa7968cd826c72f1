// The viewer scene: TargetRotation's GUI, the motion scripts, EquipItems, UIViewport and
// the image effects, driven by the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewerTests
{
	// GUI rectangles from the top left, taps from the bottom left of the 1080x1920 screen.
	const string Left = "tap 45 1865", Stop = "tap 115 1865", Right = "tap 185 1865", Walk = "tap 70 1745", Jump = "tap 70 1685";

	[Fact]
	public void TargetRotationTurnsTheModelAndCrossFadesLoopingClips()
	{
		using var game = new Game("viewer");
		Transform model = GameObject.Find("Model").transform;
		Assert.Contains("GUI button \" << \"", game.Run(Left, "wait 0.9", Stop));
		// Left turns 100 degrees a second: 56 × 100 / 60 ≈ 93.33 degrees.
		Assert.Equal(56 * 100f / 60, model.eulerAngles.y, 2);	// 54 frames of waiting and 2 of the Stop tap
		game.Run("wait 1", Right, "wait 0.3", Stop);
		// Right turns back at the same rate. 18 frames of waiting plus 2 of the Stop tap take 20 ×
		// 100 / 60 ≈ 33.33 off 93.33, leaving 60.
		Assert.Equal(60f, model.eulerAngles.y, 2);

		Animation anim = GameObject.Find("Model/Character").GetComponent<Animation>();
		game.Run(Walk, "wait 2");
		Assert.Equal(WrapMode.Loop, anim.wrapMode);
		Assert.True(anim.IsPlaying("Walk"));	// still, after twice its length
		game.Run(Jump, "wait 2");
		Assert.True(anim.IsPlaying("Jump"));
		// Cross-fading to Jump stops the looping Walk.
		Assert.False(anim.IsPlaying("Walk"));

		Assert.Contains("Application.Quit", game.Run("key escape"));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TeteJumpsTestMoveTurnsAndTheTrainDropsABlock()
	{
		using var game = new Game("viewer");
		var train = GameObject.Find("Train").GetComponent<MoveTrainEvent>();
		game.Run("wait 0.25");
		Assert.Equal(1, train.PointNo);	// past point 0, and no block until point 1
		Assert.Null(GameObject.Find("Block(Clone)"));
		Transform tete = GameObject.Find("tete").transform;
		game.Run("tap 900 300", "wait 0.5");
		Assert.InRange(tete.position.y, 1.9f, 2f);	// the top of one hop
		game.Run("wait 1");
		// After the hop the model lands back at (3, 0, 0).
		Assert.True(tete.position == new Vector3(3, 0, 0));
		game.Run("tap 900 300", "wait 0.3", "tap 900 300", "wait 1.1");
		Assert.True(tete.position == new Vector3(3, 0, 0));	// a click in mid-air still lands where it started

		var spin = GameObject.Find("testMove").GetComponent<testMove>();
		Assert.Equal(0, spin.Count);
		Assert.Equal(45f, spin.transform.eulerAngles.y, 2);	// 9 + 8 + ... + 1 degrees

		Assert.Contains("Log: 4", game.Output);
		Transform pop = GameObject.Find("PopObj").transform;
		Assert.Equal(2, train.PointNo);
		Assert.Equal(0f, train.EASING);
		Assert.InRange(train.transform.position.x, 1.5f, 2f);	// within 0.5 of point 1
		Assert.Equal("Block(Clone)", pop.GetChild(0).name);
		// The train's block is parented to PopObj as its first child, at PopObj's own position.
		Assert.True(pop.GetChild(0).position == pop.position);

		game.Run("click Detach");
		// The Detach click leaves the block with no parent.
		Assert.Null(GameObject.Find("Block(Clone)").transform.parent);
	}

	[Fact]
	public void EquipItemsEquipsKnownItemsThenRemovesItself()
	{
		using var game = new Game("viewer");
		GameObject go = GameObject.Find("Equipment");
		// EquipItems has already removed itself by the time the scene is running.
		Assert.Null(go.GetComponent<EquipItems>());
		// Item ID 7 cannot be resolved, so a warning is logged and only three items end up
		// equipped.
		Assert.Contains("Warning: Can't resolve the item ID of 7", game.Output);
		var items = go.GetComponent<InvEquipment>().equippedItems.Where(i => i != null).ToList();
		Assert.Equal(new[] { "Sword", "Shield", "Helmet" }, items.Select(i => i.baseItem.name));
		foreach (var i in items)
		{
			Assert.InRange((int)i.quality, 0, 11);
			Assert.InRange(i.itemLevel, i.baseItem.minItemLevel, i.baseItem.maxItemLevel);
		}
	}

	[Fact]
	public void ViewportFollowsItsCornersAndEffectsBlitTheirOwnSettings()
	{
		using var game = new Game("viewer");
		Camera cam = GameObject.Find("Viewport Camera").GetComponent<Camera>();
		// Corners (-2, 3, 0) and (2, -1, 0) seen from (0, 1, -10), 60 degrees high, aspect 0.5625.
		Assert.Equal(0.1921f, cam.rect.x, 3);
		Assert.Equal(0.3268f, cam.rect.y, 3);
		Assert.Equal(0.6158f, cam.rect.width, 3);
		// Here orthographicSize equals the rect's height, 0.6732 − 0.3268 = 0.3464, and it still
		// does after the move.
		Assert.Equal(0.3464f, cam.orthographicSize, 3);
		GameObject.Find("TopLeft").transform.position = new Vector3(-3, 4, 0);
		game.Run("wait 0.1");
		// With TopLeft at (-3, 4): x = 0.5 − 3/6.495 ≈ 0.0381, the top is 0.5 + 3/11.547 ≈ 0.7598
		// and the height is 0.4330.
		Assert.Equal(0.0381f, cam.rect.x, 3);
		Assert.Equal(0.4330f, cam.orthographicSize, 3);

		Assert.Contains("Blit through Hidden/Sepiatone Effect", game.Output);
		Assert.Contains("Distortion Hidden/Twirl Effect: angle 50.0, centre (0.5, 0.5), radius (0.3, 0.3)", game.Output);
		Assert.Contains("Distortion Hidden/Vortex Effect: angle 50.0, centre (0.5, 0.5), radius (0.4, 0.4)", game.Output);
		GameObject.Find("Main Camera").GetComponent<TwirlEffect>().angle = 90;
		string after = game.Run("wait 0.1");
		Assert.Contains("Distortion Hidden/Twirl Effect: angle 90.0, centre (0.5, 0.5), radius (0.3, 0.3)", after);
		// Only the changed twirl is reported again; the unchanged vortex and sepiatone write
		// nothing new.
		Assert.DoesNotContain("Vortex", after);
		Assert.DoesNotContain("Blit", after);
	}
}
