// The main scene (build index 1, "templeRun"; build index 2 runs it in hard mode): the runner's
// world and the NGUI screens, with the names, tags, children and serialized fields the scripts
// look up or read. Buttons are objects with a UIButtonMessage, clicked by the host's `click NAME`.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each name becomes one animation clip; "run" is 0.7 long and every other clip is 0.8.
	/// </summary>
	static readonly string[] PlayerClips = { "run", "jump_start", "jump_loop", "jump_up", "roll", "hit", "dead_one", "dead_two",
		"step_right", "step_left", "kick", "stumble", "jump" };
	/// <summary>
	/// There is one AudioClip per name, in this order, so a clip's index is its place here: "coin"
	/// is 0 and "run_loop" is 14.
	/// </summary>
	static readonly string[] Sounds = { "coin", "power_up", "jump", "left_move", "new_record", "dragon_roar", "right_move",
		"running", "token", "zombie_hit", "player_kill", "punch", "zombie_voice", "dragon_voice", "run_loop" };

	/// <summary>Build index 1, loaded as "templeRun": the menu and the runner's world.</summary>
	static void MainScene()
	{
		// Every manager script sits on the single "GameManager" object, which HardModeScene and
		// Online later find by name.
		var manager = Make("GameManager");
		var game = manager.AddComponent<GameHandler>();
		var score = manager.AddComponent<ScoreHandler>();
		var pool = manager.AddComponent<PoolingScript>();
		var track = manager.AddComponent<InstantiationScript>();
		manager.AddComponent<HandleSwipe>();
		var store = manager.AddComponent<VirtualStoreScript>();
		var cameraEvent = manager.AddComponent<CameraEvent>();
		game.scoreManager = score;

		// The order matters: Hud finds "Main Player" and "turtleDragon" by name, so World must run
		// first, and Online finds the screens that Hud creates, so it runs last.
		World(game, pool, cameraEvent);
		Track(pool, track);
		var hud = Hud(manager, game, score, store);
		Online(hud.transform);
	}

	// ---- widgets -----------------------------------------------------------------------

	static T Widget<T>(string name, Transform parent) where T : Component => Make(name, parent).AddComponent<T>();

	static UILabel Label(string name, Transform parent, string text = "")
	{
		var l = Widget<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	/// <summary>
	/// The method is generic over UISprite, so the same helper also builds the UISlicedSprite
	/// button backgrounds.
	/// </summary>
	static T Sprite<T>(string name, Transform parent, string sprite) where T : UISprite
	{
		var s = Widget<T>(name, parent);
		s.spriteName = sprite;
		return s;
	}

	static TextMesh Text(string name, Transform parent, string text = "")
	{
		var t = Widget<TextMesh>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// A panel built inactive cannot be reached by the host's `click` until a script shows it,
	/// because GameObject.Find returns only active objects.
	/// </summary>
	static GameObject Panel(string name, Transform parent, bool active = true)
	{
		var go = Make(name, parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>An NGUI button: a click on it sends functionName to target.</summary>
	static GameObject Button(string name, Transform parent, GameObject target, string functionName)
	{
		var go = Make(name, parent);
		var b = go.AddComponent<UIButtonMessage>();
		b.target = target;
		b.functionName = functionName;
		return go;
	}

	/// <summary>
	/// Set reaches public and private instance fields by name, and a name that matches no field
	/// makes the call throw, which stops the scene build.
	/// </summary>
	static void Set(object script, string field, object value)
	{
		var f = script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		// When the field holds a GameObject and the value passed is a Component, the component's
		// gameObject is stored, so builders can pass the widget that a helper returns.
		f.SetValue(script, f.FieldType == typeof(GameObject) && value is Component c ? c.gameObject : value);
	}

	/// <summary>
	/// The position given is local to the parent, and the tag defaults to "Untagged".
	/// </summary>
	static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, bool trigger, string tag = "Untagged")
	{
		var go = Make(name, parent);
		go.transform.localPosition = position;
		go.tag = tag;
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	// ---- the world ---------------------------------------------------------------------

	static void World(GameHandler game, PoolingScript pool, CameraEvent cameraEvent)
	{
		var player = Make("Main Player");
		player.tag = "Player";
		// The runner starts at z -60, the same spot as TitlePoint0 below, so the title walk begins
		// where the runner already stands.
		player.transform.position = new Vector3(0, 1, -60);
		var controller = player.AddComponent<CharacterController>();
		controller.height = 2; controller.radius = 1;
		var move = player.AddComponent<PlayerMovement>();
		var title = player.AddComponent<TitleAnimeEvent>();
		Make("Point", player.transform).transform.localPosition = new Vector3(0, 0, 10);
		Panel("shield_power", player.transform, false).AddComponent<MeshRenderer>();
		Make("Blob Shadow", player.transform).AddComponent<MeshRenderer>();
		var girl = Make("Gilr", player.transform);
		var character = Make("FoxyGirl_Static", girl.transform);
		var animation = character.AddComponent<Animation>();
		// PlayerMovement is given this same array, so both the Animation and PlayerMovement hold
		// the same clip objects.
		animation.clips = PlayerClips.Select(n => new AnimationClip { name = n, length = n == "run" ? 0.7f : 0.8f }).ToArray();
		move._animationClip = animation.clips;
		Make("low_poly3", character.transform).AddComponent<SkinnedMeshRenderer>();
		Make("girl", character.transform).AddComponent<SkinnedMeshRenderer>();
		// Both triggers are centred on the runner: PlayerRange reaches HalfWidth plus 2 to each
		// side and is 4 deep, while PowerRange reaches HalfWidth plus 5 to each side and is 40
		// deep.
		var range = Box("PlayerRange", player.transform, Vector3.zero, new Vector3(2 * HalfWidth + 4, 10, 4), true);
		range.AddComponent<PlayerRange>();
		Box("PowerRange", player.transform, Vector3.zero, new Vector3(2 * HalfWidth + 10, 10, 40), true, "PowerRange");

		// The lane targets ride on PosObs, which PlayerMovement keeps on the track's centre line.
		var posObs = Make("PosObs", player.transform).AddComponent<LockMovementPos>();
		var lanes = new Transform[3];
		var looks = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			lanes[i] = Make("Lane" + i, posObs.transform).transform;
			// With i = 0, 1 and 2, the lanes sit at x -5.5, 0 and 5.5, and each look target shares
			// its lane's x but sits 30 ahead.
			lanes[i].localPosition = new Vector3(-5.5f + 5.5f * i, 0, 0);
			looks[i] = Make("LookLane" + i, posObs.transform).transform;
			looks[i].localPosition = new Vector3(-5.5f + 5.5f * i, 0, 30);
		}
		Set(move, "targetPos", lanes);
		Set(move, "LooktargetPos", looks);
		Set(move, "EASING", 10f);
		move.jumpHeight = 30;
		Set(move, "PosObs", posObs);
		Set(move, "poolCS", pool);
		var obs = Make("obs");
		// "obs" is a root object whose ActiveEvent lists the object itself as its only entry in
		// Obs.
		var active = obs.AddComponent<ActiveEvent>();
		Set(active, "Obs", new[] { obs });
		Set(move, "obs", obs);
		var grab = Make("grabAnimation", player.transform);
		var grabScript = grab.AddComponent<GrabAnimation>();
		// Both effects start inactive, and each gets its MeshRenderer in the loop after the array
		// is built.
		grabScript.ParticleObj = new[] { Panel("HitEffect", grab.transform, false), Panel("PowerUpEffect", grab.transform, false) };
		foreach (var effect in grabScript.ParticleObj) effect.AddComponent<MeshRenderer>();
		move.grabAnimationGo = grab;
		move.shieldObj = Panel("shieldObj", player.transform, false);
		move.boostObj = Panel("boostObj", player.transform, false);
		var tornado = Panel("tornedo", player.transform, false);
		tornado.AddComponent<MeshRenderer>();
		tornado.AddComponent<TornadoBehaviour>().tex = new[] { Blank("tornado_0"), Blank("tornado_1") };
		move.tornedo = tornado;
		move.transparentMat = new Material(Shader.Find("Transparent/Diffuse"));
		move.charTextureArr = new Texture[] { Blank("joseph"), Blank("hong"), Blank("olivia") };
		move.zombieHitEffect = Panel("zombieHitEffect", player.transform, false);

		// The title run-in: the runner walks between its points until Play, then runs to GoTarget.
		title._gameStateValue = game;
		// TitlePoint1 is 4 ahead of the start and turned 180 degrees, and GoTarget at z -40 is 20
		// ahead of the start.
		var titlePoints = new[] { Make("TitlePoint0").transform, Make("TitlePoint1").transform };
		titlePoints[0].position = new Vector3(0, 1, -60);
		titlePoints[1].position = new Vector3(0, 1, -56);
		titlePoints[1].rotation = Quaternion.Euler(0, 180, 0);
		Set(title, "target", titlePoints);
		var look = Make("TitleLookTarget").transform;
		var go = Make("TitleGoTarget").transform;
		go.position = new Vector3(0, 1, -40);
		Set(title, "LookTarget", look);
		Set(title, "GoTarget", go);
		Set(title, "ImageObs", Sprite<UISprite>("TitleImageObs", null, "title_run"));
		// The title image is built at the root, handed to Set, and only then deactivated.
		Named("TitleImageObs").SetActive(false);

		Make("Mag", player.transform).AddComponent<MeshRenderer>();

		// The chaser.
		var dragon = Make("turtleDragon");
		// The chaser starts 10 behind the runner with its controller and voice disabled; only
		// intro[0] is placed, 5 further back.
		dragon.transform.position = new Vector3(0, 3.93f, -70);
		var dragonController = dragon.AddComponent<CharacterController>();
		dragonController.enabled = false;
		dragon.AddComponent<SkinnedMeshRenderer>();
		var chaser = dragon.AddComponent<ChasingZombie>();
		var turn = dragon.AddComponent<testMove>();
		turn.FlagNo = 0;
		var voice = dragon.AddComponent<AudioSource>();
		voice.enabled = false;
		var arrow = Make("ArrowContaner", dragon.transform);
		var rockDist = Make("RockGeneratorDist", arrow.transform);
		Make("Rock1", rockDist.transform).AddComponent<MeshRenderer>();
		chaser.drumMob = Panel("drumMob", dragon.transform, true);
		chaser.drumMob.AddComponent<SkinnedMeshRenderer>();
		chaser.virtualMob = Panel("virtualMob", dragon.transform, true);
		var intro = new[] { Make("DragonIntro0").transform, Make("DragonIntro1").transform };
		intro[0].position = new Vector3(0, 3.93f, -75);
		Set(chaser, "target", intro);
		Set(chaser, "Ads", voice);
		chaser.finalPos = Make("DragonFinalPos").transform;

		// The camera: a mover that follows the runner, with the main camera and its audio inside.
		var mover = Make("CameraMover");
		// The mover starts 20 behind the runner, which matches follow.distance.
		mover.transform.position = new Vector3(0, 12, -80);
		var follow = mover.AddComponent<CameraMovement>();
		follow.target = player.transform;
		follow.distance = 20; follow.height = 12; follow.damping = 5;
		Set(follow, "cameraPosObs", Make("cameraPosObs", player.transform).transform);
		var camera = Make("Main Camera", mover.transform);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().farClipPlane = 300;
		camera.AddComponent<SheakCamera>();
		var audio = Make("AudioManager", camera.transform);
		audio.AddComponent<AudioSource>();
		var handler = audio.AddComponent<AudioHandler>();
		handler._audio = Sounds.Select(n => new AudioClip { name = n }).ToArray();
		handler._runSound = audio.GetComponent<AudioSource>();
		// TurnCamera starts disabled and is not in cameraObj, whose second slot is null.
		Make("TurnCamera").AddComponent<Camera>().enabled = false;
		cameraEvent.cameraObj = new[] { mover, null };
	}

	// ---- the screens -------------------------------------------------------------------

	static GameObject Hud(GameObject manager, GameHandler game, ScoreHandler score, VirtualStoreScript store)
	{
		var root = Make("UI Root");
		var hud = root.AddComponent<HudManagerScript>();
		var player = Named("Main Player");
		// The HUD is wired to the runner and the chaser through Named, so this depends on World
		// having built them.
		hud.PlayerEvent = player.GetComponent<TitleAnimeEvent>();
		hud.gamestate = manager;
		hud._gameStateValue = game;
		hud.scoreScript = score;
		game.clickManager = hud;
		score.clickManagerScript = hud;
		player.GetComponent<PlayerMovement>().clickManagerScript = hud;
		Set(Named("turtleDragon").GetComponent<ChasingZombie>(), "hud", hud);
		var r = root.transform;

		// The menu.
		var menu = Panel("Main_menuHUD", r);
		hud.Main_menuHUD = menu;
		var main = menu.AddComponent<MainMenuScript>();
		main.clickManager = hud;
		Set(hud, "titleImage", Sprite<UISprite>("TitleImage", r, "title"));
		// Most menu buttons target the HudManagerScript on the root; TouchButton and
		// HighScoreButton instead target the menu, where MainMenuScript lives.
		Button("PlayButton", menu.transform, root, "PlayClickBtn");
		hud.SoundBtn = Button("SoundButton", menu.transform, root, "SoundClickBtn");
		Set(hud, "bg", Sprite<UISlicedSprite>("Background", hud.SoundBtn.transform, "btns_sound_on"));
		Button("RateButton", menu.transform, root, "MainMenuRateThisAppClick");
		Button("MissionButton", menu.transform, root, "MissionBtnClick");
		Button("ShopButton", menu.transform, root, "ShopClickBtn");
		Button("MeButton", menu.transform, root, "MeButtonClick");
		Button("TouchButton", menu.transform, menu, "TochSelectBtnClick");
		Button("HighScoreButton", menu.transform, menu, "HighScoreBtnClick");
		hud.FbButton = Button("FacebookButton", menu.transform, root, "ShareClickBtn");

		// Settings and share: two grids each, sliding up on the first click and down on the next.
		Button("SettingsButton", menu.transform, root, "settinsclick");
		Button("ShareMenuButton", menu.transform, root, "ShareClick");
		hud.grid = Make("SettingsGrid", menu.transform);
		hud.bgGrid = Make("SettingsBgGrid", menu.transform);
		hud.ShareGrid = Make("ShareGrid", menu.transform);
		hud.shareBgGrid = Make("ShareBgGrid", menu.transform);
		// All four grids start at the same height, y -137.095.
		foreach (var g in new[] { hud.grid, hud.bgGrid, hud.ShareGrid, hud.shareBgGrid })
			g.transform.localPosition = new Vector3(0, -137.095f, 0);

		// The daily bonus token, above the screen until it slides in.
		hud.DailyCoinsToken = Panel("DailyCoinsToken", r, false);
		// The daily token starts inactive and at y 511.8535.
		hud.DailyCoinsToken.transform.localPosition = new Vector3(0, 511.8535f, 0);
		Label("DailyCoinsLabel", hud.DailyCoinsToken.transform);

		// Touch sensitivity.
		var touch = Panel("TouchSelectionHUD", r, false);
		var touchHud = touch.AddComponent<TouchSelectionHud>();
		touchHud.mainMenuHud = menu;
		Button("HighButton", touch.transform, touch, "HighSensetivityClick");
		Button("LowButton", touch.transform, touch, "LowSensetivityClick");
		Button("TouchHomeButton", touch.transform, touch, "HomeBtnClick");
		touchHud.HighSensecheckedSprite = Sprite<UISprite>("HighTick", touch.transform, "blank");
		touchHud.LowSensecheckedSprite = Sprite<UISprite>("LowTick", touch.transform, "blank");
		main.SensetivitySelectHud = touch;

		// Info and how to play.
		var info = Panel("InfoPanel", r, false);
		// The button has no target; its close button targets the info button itself, so InfoButton
		// handles both opening and closing the panel.
		var infoButton = Button("InfoButton", menu.transform, null, "OpenInfoPanel");
		infoButton.AddComponent<InfoButton>();
		Set(infoButton.GetComponent<InfoButton>(), "InfoObs", info);
		Button("InfoCloseButton", info.transform, infoButton, "CloseInfoPanel");
		var howTo = Make("HowToPanel", info.transform);
		// This builds five pages, with sprites howto_0 to howto_4.
		var pages = Enumerable.Range(0, 5).Select(i => Sprite<UISprite>("HowToImage" + i, howTo.transform, "howto_" + i).gameObject).ToArray();
		var howToControl = howTo.AddComponent<HowToAnimationsController>();
		Set(howToControl, "howToImages", pages);
		Button("NextPageButton", howTo.transform, howTo, "NextPage");
		Button("BackPageButton", howTo.transform, howTo, "BackPage");
		var attack = Make("HowToAttack", info.transform);
		Set(attack.AddComponent<HowToAttack>(), "Images", new[] {
			Sprite<UISprite>("AttackImage0", attack.transform, "attack_0").gameObject,
			Panel("AttackImage1", attack.transform, false) });
		// Transform.Find also finds inactive children, which is why the sprite can be added to
		// AttackImage1 while it is inactive.
		attack.transform.Find("AttackImage1").gameObject.AddComponent<UISprite>().spriteName = "attack_1";

		// Hard mode and the fade-in over the scene.
		var hard = Button("HardModeButton", menu.transform, null, "LoadGameScene");
		// HardModeScene later resets LoadNum to 1 on this same button.
		Set(hard.AddComponent<HardModeButton>(), "LoadNum", 2);
		Set(hud, "HardButton", hard);
		Make("FadeIn", r).AddComponent<FeadOut>();

		// The other screens the menu opens; the builders below fill them.
		hud.Game_playHUD = Panel("Game_playHUD", r, false);
		hud.Game_pauseHUD = Panel("Game_pauseHUD", r, false);
		hud.Game_overHUD = Panel("Game_overHUD", r, false);
		hud.ShopHUD = Panel("ShopHUD", r, false);
		hud.MeCharacterHUD = Panel("MeCharacterHUD", r, false);
		hud.MissionHUD = Panel("MissionHUD", r, false);
		hud.Splash = Panel("Splash", r, false);
		main.highScoreHud = Panel("HighScoreHUD", r, false);
		main.RateDialogBox = Panel("RateDialogBox", r, false);
		// PlayHud must run before Shop, because Shop finds HomeScreenButton and
		// RestartScreenButton under the game-over screen by name.
		PlayHud(hud, game, score);
		Shop(hud, score, store);
		Missions(hud, score);
		return root;
	}

	/// <summary>The run's screen, the pause screen and the score texts.</summary>
	static void PlayHud(HudManagerScript hud, GameHandler game, ScoreHandler score)
	{
		var play = hud.Game_playHUD.transform;
		var gamePlay = play.gameObject.AddComponent<GamePlayScript>();
		gamePlay.clickManager = hud;
		// The run's scores are TextMesh texts, which `show` reports as text lines rather than
		// labels.
		score.ScoreLabel = Text("ScoreText", play, "0");
		score.MultiplyerLabel = Text("MultiplierText", play, "1x");
		score.CoinText = Text("CoinText", play, "0");
		hud._progressbar = Widget<UISlider>("PowerBar", play).gameObject;
		hud._multiplyerIcon = Sprite<UISprite>("PowerIcon", play, "").gameObject;
		hud._secondProgressbar = Widget<UISlider>("SecondPowerBar", play).gameObject;
		hud._secondMultiplyerIcon = Sprite<UISprite>("SecondPowerIcon", play, "").gameObject;
		// The mission token hangs under the UI root rather than the run's screen, starting
		// inactive at y 530.6672.
		score.MissionToken = Panel("MissionToken", hud.transform, false);
		score.MissionToken.transform.localPosition = new Vector3(0, 530.6672f, 0);
		Label("MissionLabel", score.MissionToken.transform);
		// The five control panels all start inactive.
		game.Roll = Panel("RollButton", play, false);
		game.Jump = Panel("JumpButton", play, false);
		game.Left = Panel("LeftButton", play, false);
		game.Right = Panel("RightButton", play, false);
		game.OneMore = Panel("OneMoreButton", play, false);

		// Pause: the pause button sits on the run's screen; its message flips between pausing and resuming.
		var pause = hud.Game_pauseHUD.transform;
		var pauseScript = pause.gameObject.AddComponent<GamePauseScript>();
		pauseScript.gamePlay = gamePlay;
		var pauseButton = Button("PauseButton", play, hud.gameObject, "PauseClickBtn");
		Set(hud, "Pausebg", Sprite<UISlicedSprite>("Background", pauseButton.transform, "paused"));
		var change = pauseButton.AddComponent<ChangeMessage>();
		Set(change, "nguiMessage", pauseButton.GetComponent<UIButtonMessage>());
		Set(change, "methodName1", "ResumeClickBtn");
		Set(change, "methodName2", "PauseClickBtn");
		Set(hud, "CM", change);
		var moving = Make("MovingPanel", pause);
		// The moving panel starts offset to x -65.36075.
		moving.transform.localPosition = new Vector3(-65.36075f, 0, 0);
		hud.MovingPanel_GamePauseHUD = moving;
		hud.PauseSoundButton = Button("PauseSoundButton", moving.transform, hud.gameObject, "SoundClickBtnGamePause");
		pauseScript.SoundBtn = hud.PauseSoundButton;
		Set(hud, "PauseSoundBtnBg", Sprite<UISlicedSprite>("Background", hud.PauseSoundButton.transform, "sound_pause"));
		Button("ResumeButton", moving.transform, hud.gameObject, "ResumeClickBtn");
		Button("HomeButton", moving.transform, hud.gameObject, "HomeClickBtn");
		Button("RestartButton", moving.transform, hud.gameObject, "RestartClickBtn");

		// Game over.
		var over = hud.Game_overHUD.transform;
		// The game-over screen holds both UILabels for GameHandler and TextMesh texts for
		// ScoreHandler.
		game.scoreLabel = Label("GameOverScoreLabel", over);
		game.coinLabel = Label("GameOverCoinLabel", over);
		score.GameOverScoreLabel = Text("GameOverScoreText", over);
		score.GameOverCoinText = Text("GameOverCoinText", over);
		Button("HomeScreenButton", over, hud.gameObject, "HomeScreen");
		Button("RestartScreenButton", over, hud.gameObject, "RestartScreen");
	}
}
