// The scenes, built in code as the editor would have saved them: the objects, names and paths the scripts look up,
// the components they get, and the fields the editor would have set. Nothing else.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Program sets this as Player.SceneBuilder. "Menu" builds the menu, and any name starting with
	/// "Alley_" builds the one alley layout, so "Alley_1" and "Alley_2" come out alike. Any other
	/// name only logs an error and builds nothing.
	/// </summary>
	public static void Build(string scene)
	{
		if(scene == "Menu")
		{
			BuildMenu();
		}
		else if(scene.StartsWith("Alley_"))
		{
			BuildAlley();
		}
		else
		{
			Debug.LogError("No scene named " + scene);
		}
	}

	/// <summary>
	/// The child is parented through its transform, which is what Program.Show walks to list a
	/// panel's controls.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The panel component is added first and the object is then turned off, so every panel starts
	/// out of view until the panel manager brings it in.
	/// </summary>
	static UIPanel Panel(string name, GameObject parent)
	{
		UIPanel panel = Add<UIPanel>(name, parent);
		panel.gameObject.active = false;
		return panel;
	}

	/// <summary>
	/// Both scenes get one. Only the menu sets an initial panel, so the alley starts with no panel
	/// showing.
	/// </summary>
	static UIPanelManager PanelManager()
	{
		return Add<UIPanelManager>("UIPanelManager");
	}

	// The services both kinds of scene hold.
	static void Services()
	{
		Add<CommunicationHelper>("CommunicationHelper");
		Add<NativeXUtils>("NativeXUtils");
		Add<NativePlatformHelper>("NativePlatformHelper");
	}

	// The high-score or last-game screen: its header, ten round slots, the Back and Quit buttons and its manager,
	// which fills it as the panel first comes in; the HUD refills the last-game one after each game.
	static ScoreScreenManager ScoreScreen(GameObject parent, bool endGame)
	{
		// Builds Screen/Top/Rounds under the panel. The "0#" format pads slot names to two digits:
		// 1 gives Round01 and 10 gives Round10, each holding a text named RoundNumber.
		GameObject top = Obj("Top", Obj("Screen", parent));
		Add<SpriteText>("ScoreText", top);
		GameObject rounds = Obj("Rounds", top);
		for(int i = 1; i <= 10; i++)
		{
			Add<SpriteText>("RoundNumber", Obj(string.Format("Round{0:0#}", i), rounds));
		}
		Add<UIButton>("Back", parent);
		Add<UIButton>("Quit", parent);
		ScoreScreenManager manager = Add<ScoreScreenManager>("ScoreScreenManager", parent);
		manager.IsEndGameScreen = endGame;
		// The manager's panel is read from the parent, so the parent must carry a UIPanel; both
		// callers pass a panel made by Panel.
		manager.ScorePanel = parent.GetComponent<UIPanel>();
		return manager;
	}

	static void Prompts(UIPanel upgrade, UIPanel needPoints)
	{
		// The same need-points panel goes to NeedPointsController and DialogDirector.
		// DismissCurrencyDialog only works when currencyDialog is the very object the panel
		// manager shows.
		Add<UpgradeController>("UpgradeController").upgradePanel = upgrade;
		Add<NeedPointsController>("NeedPointsController").morePointsPanel = needPoints;
		Add<DialogDirector>("DialogDirector").currencyDialog = needPoints;
	}

	static void BuildMenu()
	{
		GameObject ui = Obj("UI");
		UIPanel main = Panel("MainPanel", ui);
		Obj("DeluxeLogo", main.gameObject);
		Add<UIButton>("NewLanesButton", main.gameObject);
		Add<UIButton>("OpenFeintButton", main.gameObject);
		Add<UIButton>("HeyZapButton", main.gameObject);
		// The disabled renderer makes Program.IsShown leave MainBackFuzzy out of the main panel's
		// list.
		Obj("MainBackFuzzy", main.gameObject).AddComponent<Renderer>().enabled = false;
		GameObject sound = Obj("SoundButton", main.gameObject);
		Add<UIButton>("SoundOn", sound);
		Add<UIButton>("SoundOff", sound);
		Add<Renderer>("SoundBack", sound);
		foreach(string button in new string[] { "FacebookButtonOn", "FacebookButtonOff", "TwitterButtonOn", "TwitterButtonOff", "Debug_AddScore" })
		{
			Add<UIButton>(button, main.gameObject);
		}
		Add<SpriteText>("PointsText", main.gameObject);

		UIPanel help = Panel("HelpScreen", ui);
		ScoreScreen(Panel("ScoresPanel", ui).gameObject, false);
		UIPanel alleySelect = Panel("AlleySelectPanel", ui);
		UIPanel loading = Panel("LoadingPanel", ui);
		UIPanel more = Panel("MorePanel", ui);
		Add<SpriteText>("VersionText", more.gameObject);
		Add<SpriteText>("BucksText", more.gameObject);
		UIPanel upgrade = Panel("UpgradePanel", ui);
		UIPanel needPoints = Panel("NeedPointsPanel", ui);
		Add<SpriteText>("BasicDialogText", Panel("OFApproveDialog", ui).gameObject);
		Panel("BetaExpired", ui);
		UIScrollList list = Add<UIScrollList>("BallList", alleySelect.gameObject);
		// The list-item template sits at the scene root, outside any panel, and is turned off.
		// UIScrollList.CreateItem copies it under the list for each entry.
		GameObject listItem = Obj("ListItem");
		listItem.AddComponent<UIListItem>();
		listItem.active = false;

		MenuController menu = Add<MenuController>("MenuController");
		menu.loadingPanel = loading;
		menu.alleySelectPanel = alleySelect;
		Add<MorePanelManager>("MorePanelManager").morePanel = more;
		Add<HelpSceneController>("HelpSceneController").helpPanel = help;
		Add<SoundButtonHandler>("SoundButtonHandler");
		Add<SocialDialogManager>("SocialDialogManager");
		// PointsText is looked up by name, so that name must stay unique in the menu scene.
		Add<RunningTotalManager>("RunningTotalManager").pointsText = GameObject.Find("PointsText").GetComponent<SpriteText>();
		ListController balls = Add<ListController>("ListController");
		balls.list = list;
		balls.listItemPrefab = listItem;
		LabController lab = Add<LabController>("LabController");
		lab.spriteTextRef = PopText();
		Camera camera = Add<Camera>("Main Camera");
		camera.orthographicSize = 5;
		// Both cameras take their pixel height from Screen.height and have an orthographic size of
		// 5.
		camera.pixelHeight = Screen.height;
		GameObject back = Obj("Background");
		back.AddComponent<MeshFilter>();
		// The background's renderer bounds are 10 wide and 6 high, centred on the origin.
		back.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(10, 6, 0));
		back.AddComponent<ResizeCanvas>();
		Prompts(upgrade, needPoints);
		Services();
		// Last, so the menu's controllers have started before the main panel comes in.
		PanelManager().initialPanel = main;
	}

	/// <summary>
	/// Each scene gets its own pop text at height 2, handed to LabController in the menu and to
	/// PopController in the alley.
	/// </summary>
	static GameObject PopText()
	{
		SpriteText text = Add<SpriteText>("PopText");
		text.transform.position = new Vector3(0, 2, 0);
		return text.gameObject;
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		// Every clip is given a length of one second.
		clip.length = 1f;
		return clip;
	}

	static void BuildAlley()
	{
		PanelManager();
		// The object must be named "Ball", because Program.Roll finds it by that name to send with
		// Ball_Respawned.
		GameObject ball = Obj("Ball");
		BowlingBall bowlingBall = ball.AddComponent<BowlingBall>();
		// There are six materials, the same count as the entries in
		// Common.Const.NewBallThresholds. Each takes its name from this list, in this order.
		string[] names = { "0_Basic", "1_Red", "2_Blue", "3_Green", "4_Gold", "5_Black" };
		bowlingBall.ballMaterials = new Material[names.Length];
		for(int i = 0; i < names.Length; i++)
		{
			bowlingBall.ballMaterials[i] = new Material();
			bowlingBall.ballMaterials[i].name = names[i];
		}
		ball.AddComponent<FlickControl>();

		GameObject pins = Obj("Pins");
		for(int i = 1; i <= 10; i++)
		{
			// Program.Show finds each pin as "Pins/Pin01" to "Pins/Pin10" and counts a pin as
			// standing while its renderer is enabled.
			GameObject pin = Obj(string.Format("Pin{0:0#}", i), pins);
			pin.AddComponent<PackedSprite>();
			pin.AddComponent<Renderer>();
		}
		GameObject frames = Obj("Frames");
		for(int i = 1; i <= 10; i++)
		{
			Mesh mesh = new Mesh();
			// The tenth frame's mesh is 1.5 wide, against 1 for the other nine.
			mesh.bounds = new Bounds(Vector3.zero, new Vector3(i == 10 ? 1.5f : 1f, 1, 0));
			Obj(string.Format("Frame{0:0#}", i), frames).AddComponent<MeshFilter>().mesh = mesh;
		}
		Add<SpriteText>("TotalScoreNumber");
		Camera camera = Add<Camera>("UICamera");
		camera.orthographicSize = 5;
		camera.pixelHeight = Screen.height;

		GameObject hud = Obj("HUD");
		HUDController controller = Add<HUDController>("HUDController");
		controller.dimBackground = Obj("DimBackground", hud);
		controller.pauseScreen = Panel("PauseScreen", hud);
		controller.pauseButton = Add<UIButton>("PauseButton", hud);
		controller.ballButton = Add<UIButton>("BallButton", hud);
		UIPanel endOfGame = Panel("EndOfGameScreen", hud);
		GameObject dialog = Obj("BasicDialog", endOfGame.gameObject);
		Add<SpriteText>("EarnedText", dialog);
		Add<SpriteText>("BonusText", dialog);
		Add<SpriteText>("HaveText", dialog);
		// The alley's end-of-game panel holds two things: the last-game score screen and the
		// earned, bonus and have texts of its BasicDialog.
		controller.endOfGameScores = ScoreScreen(endOfGame.gameObject, true);
		controller.endOfGameScreen = endOfGame;
		controller.scoreBoard = frames;
		controller.pinStatus = pins;
		controller.ballPanel = Panel("BallPanel", hud);
		controller.ballLight = Add<Light>("BallLight");
		UIPanel unlocked = Panel("UnlockedDialog", hud);
		controller.unlockedDialog = unlocked;
		controller.unlockItemText = Add<SpriteText>("UnlockItemText", unlocked.gameObject);
		controller.unlockItemTypeText = Add<SpriteText>("UnlockItemTypeText", unlocked.gameObject);

		Add<ScoreManager>("ScoreManager");
		Add<ItemManager>("ItemManager");
		Add<AlleyManager>("AlleyManager");
		Add<LockManager>("LockManager");
		Add<PinStatusManager>("PinStatusManager");
		Add<PopController>("PopController").spriteTextRef = PopText();
		SoundController sounds = Add<SoundController>("SoundController");
		sounds.ballRollingSound = Clip("BallRolling");
		sounds.strikeSound = Clip("StrikeHit");
		sounds.spareSound = Clip("SpareHit");
		sounds.pinSound = Clip("PinHit");
		sounds.noPinSound = Clip("NoPin");
		sounds.missSound = Clip("Miss");
		sounds.turkeySound = Clip("Turkey");
		sounds.strikeCheers = new AudioClip[] { Clip("StrikeCheer1"), Clip("StrikeCheer2") };
		sounds.spareCheers = new AudioClip[] { Clip("SpareCheer1"), Clip("SpareCheer2") };
		sounds.gutterSounds = new AudioClip[] { Clip("Gutter1"), Clip("Gutter2") };
		Add<ScoreboardController>("ScoreboardController");
		// The alley builds its own upgrade and need-points panels under the HUD instead of reusing
		// the menu's.
		Prompts(Panel("UpgradePanel", hud), Panel("NeedPointsPanel", hud));
		Services();
	}
}
