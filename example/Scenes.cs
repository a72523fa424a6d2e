// The example host's scenes, built in code with the object names the scripts look up. Art is blank
// placeholders: materials and textures carry only a name. Each scene's root object is named after it.
using System.Text;
using UnityEngine;
using static Build;

static class Scenes
{
	public const float MenuZ = -10;
	public const int Worlds = 9;
	static readonly string[] WorldNames = { "Helium", "Neon", "Argon", "Krypton", "Xenon", "Radon", "Radium", "Ununoctium", "Plasma" };

	public static void Register()
	{
		Engine.RegisterScene("rootScene", RootScene);
		Engine.RegisterScene("splash", Splash);
		Engine.RegisterScene("mainMenu", MainMenu);
		Engine.RegisterScene("helpScene", HelpScene);
		Engine.RegisterScene("buyGameScene", BuyGameScene);
		for (int w = 0; w < Worlds; w++)
		{
			int world = w;
			Engine.RegisterScene("world" + w, () => World(world));
			for (int l = 0; l < LevelsIn(w); l++)
			{
				int level = l;
				Engine.RegisterScene("level" + w + "_" + l, () => Level(world, level));
			}
		}
	}

	public static int LevelsIn(int world) { return world == 0 ? 16 : 9; }

	/// <summary>A row "W_L;time;flips;jumps" per level, newline-ended; the later worlds' targets are tighter.</summary>
	static string ScoreSheet()
	{
		string[] targets = { ";5.0;1;1\n", ";0.6;0;0\n", ";0.5;0;0\n" };
		StringBuilder rows = new StringBuilder();
		for (int w = 0; w < Worlds; w++)
			for (int l = 0; l < LevelsIn(w); l++)
				rows.Append(w + "_" + l + targets[System.Math.Min(w, 2)]);
		return rows.ToString();
	}

	static AudioClip Clip(string name) { return new AudioClip(name); }

	static void RootScene()
	{
		GameObject root = Root("rootScene");
		root.AddComponent<RootSceneScript>();
		root.AddComponent<ScoreSheetController>().scoreSheet = new TextAsset(ScoreSheet());

		GameObject fade = Obj("fade", root, 0, 0, -55, 100, 100);
		fade.AddComponent<FadeController>();
		GameObject blocker = Empty("clickBlocker", fade);
		Box(blocker);
		blocker.AddComponent<ClickableObject>();

		GameObject cam = Empty("Main Camera", root, 0, 0, -100);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 27;
		cam.AddComponent<InputController>();
		cam.AddComponent<ScreenDimController>();

		GameObject sound = Empty("soundManager", root);
		sound.AddComponent<AudioSource>();
		SoundPlayer player = sound.AddComponent<SoundPlayer>();
		player.PickupSounds = new[] { Clip("pickup0"), Clip("pickup1"), Clip("pickup2"), Clip("pickup3") };
		player.PickupSoundLevelComplete = Clip("pickupLevelComplete");
		player.HeroDie = Clip("heroDie");
		player.HeroSpawn = Clip("heroSpawn");
		player.Jump = Clip("jump");
		player.ButtonClick = Clip("buttonClick");
		player.WorldUnlockedOnMainMenu = Clip("worldUnlocked");
		player.NewStarEarned = new[] { Clip("newStar0"), Clip("newStar1"), Clip("newStar2"), Clip("newStar3") };
		player.CongratsPopupSound = Clip("congrats");

		GameObject note = Empty("notification", root, 0, 24, -80);
		note.AddComponent<Notification>();
		Anim(note, 1);
		Hidden("notificationBackground", note, 0, 0, 0, 36, 3);
		Text("notificationText", note, 0, 0, -1, string.Empty);

		GameObject purchase = Empty("purchaseController", root);
		GameObject spinner = Prefab(Obj("spinner", null, 0, 0, -85, 4, 4));
		spinner.AddComponent<Spinner>();
		Set(purchase.AddComponent<PurchaseController>(), "spinnerPrefab", spinner);

		Empty("AdController", root).AddComponent<AdController>();
		Empty("Point light", root, 0, 0, -60).AddComponent<Light>().intensity = 8;
		Empty("Point light-halo", root, 0, 0, -60).AddComponent<Light>();
	}

	static void Splash()
	{
		GameObject root = Root("splash");
		Obj("splashLogo", root, 0, 0, MenuZ, 30, 10).AddComponent<SplashScript>();
	}

	static GameObject MenuPrefab(string name, bool full)
	{
		GameObject menu = Prefab(Empty(name, null, 0, -17, MenuZ));
		Button<ClickableLoadScene>("help", menu, -16, 0, 0).levelToLoad = "helpScene";
		ClickableButtonAudio sound = Button<ClickableButtonAudio>("sound", menu, -12, 0, 0);
		sound.onTexture = Tex("soundOn");
		sound.offTexture = Tex("soundOff");
		if (!full) Button<ClickableBuyGame>("buy", menu, -8, 0, 0);
		Button<ClickableGotoMore>("more", menu, -4, 0, 0);
		Button<ClickableGotoFacebook>("facebook", menu, 0, 0, 0);
		Button<ClickableGotoTwitter>("twitter", menu, 4, 0, 0);
		Button<ClickableRate>("rate", menu, 8, 0, 0);
		Button<ClickableButtonReset>("reset", menu, 12, 0, 0);
		Button<ClickableButtonAllLevelsCompleted>("unlockAll", menu, 16, 0, 0);
		return menu;
	}

	static void MainMenu()
	{
		GameObject root = Root("mainMenu");
		root.AddComponent<WorldScript>().initialUnlockedLevels = 1;
		MenuController menu = root.AddComponent<MenuController>();
		Set(menu, "menuDemoPrefab", MenuPrefab("menuDemo", false));
		Set(menu, "menuFullPrefab", MenuPrefab("menuFull", true));

		Material textLocked = new Material("textLocked");
		GameObject particles = Prefab(Obj("particles", null, 0, 0, 0));
		for (int w = 0; w < Worlds; w++)
		{
			GameObject icon = Obj("world" + w, root, -10 + 10 * (w % 3), 12 - 10 * (w / 3), MenuZ, 8, 8);
			icon.renderer.materials = new[] { new Material("world" + w + "Open"), new Material("world" + w + "Locked") };
			Box(icon);
			Anim(icon, 1);
			GameObject hilite = Hidden("hilite", icon, 0, 0, -0.1f);
			hilite.tag = "hilite";
			Anim(hilite, 1);
			WorldSelectScript select = icon.AddComponent<WorldSelectScript>();
			select.textLocked = textLocked;
			select.levelNumber = Text("name", icon, 0, -0.4f, -0.2f, WorldNames[w]);
			select.particlesPrefab = particles;
		}
		Text("world7Text", root, 0, -11, MenuZ, "Complete ALL levels", false);
		Text("world8Text", root, 10, -11, MenuZ, "Earn the rewards", false);

		GameObject ad = Obj("adPopup", root, 0, -23, -21, 1, 1);
		ad.renderer.enabled = false;
		Anim(ad, 3);
		GameObject container = Empty("Container", ad);
		Text("title", container, 0, 1, 0, string.Empty);
		Text("description", container, 0, 0, 0, string.Empty);
		GameObject adIcon = Prefab(Obj("icon", null, -6, 0, -0.5f, 2, 2));
		Box(adIcon);
		adIcon.AddComponent<ClickableGotoURL>();
		Set(ad.AddComponent<AdPopup>(), "iconPrefab", adIcon);

		Obj("tokenCounter", root, 14, 24, MenuZ).AddComponent<TokenCounterController>();
	}

	static void World(int world)
	{
		GameObject root = Root("world" + world);
		root.AddComponent<WorldScript>().initialUnlockedLevels = 1;
		Material textLocked = new Material("textLocked");
		Texture locked = Tex("levelLocked"), unlocked = Tex("levelUnlocked"), completed = Tex("levelCompleted");
		for (int l = 0; l < LevelsIn(world); l++)
		{
			GameObject icon = Obj("level" + world + "_" + l, root, -12 + 8 * (l % 4), 16 - 8 * (l / 4), MenuZ, 6, 6);
			Box(icon);
			GameObject hilite = Hidden("hilite", icon, 0, 0, -0.1f);
			hilite.tag = "hilite";
			Anim(hilite, 1);
			Hidden("medal1_speed", icon, -0.3f, -0.4f, -0.2f, 0.2f, 0.2f);
			Hidden("medal2_jumps", icon, 0, -0.4f, -0.2f, 0.2f, 0.2f);
			Hidden("medal3_rotations", icon, 0.3f, -0.4f, -0.2f, 0.2f, 0.2f);
			LevelSelectScript select = icon.AddComponent<LevelSelectScript>();
			select.levelLocked = locked;
			select.levelUnlocked = unlocked;
			select.levelCompleted = completed;
			select.textLocked = textLocked;
			select.levelNumber = Text("number", icon, 0, 0, -0.2f, string.Empty);
		}
		Button<ClickableButtonBackToMainMenu>("back", root, -14, -22, MenuZ);
		if (world > 0) Button<ClickableButtonPrevWorld>("prevWorld", root, 8, -22, MenuZ);
		Button<ClickableButtonNextWorld>("nextWorld", root, 14, -22, MenuZ);
	}

	static GameObject ClickableLabel<T>(string name, GameObject parent, float x, float y, float z, string label, bool visible) where T : Component
	{
		GameObject button = Button<T>(name, parent, x, y, z, 6, 3).gameObject;
		button.renderer.enabled = visible;
		Text(name + "Label", button, 0, 0, -0.1f, label, visible);
		return button;
	}

	static void Level(int world, int level)
	{
		GameObject root = Root("level" + world + "_" + level);
		Empty("gameEngine", root).AddComponent<GameEngine>().totalPickups = 3;
		Text("level_number", root, 15, 25, -40, string.Empty);

		// The in-game menu: the pause button and the buttons it brings in (next level last).
		GameObject menuObj = Empty("ingameMenu", root, 0, 21, -50);
		IngameMenuController menu = menuObj.AddComponent<IngameMenuController>();
		GameObject skipPopup = Prefab(Obj("skipPopup", null, 0, 0, -70, 30, 12));
		skipPopup.AddComponent<PopupController>();
		Text("skipText", skipPopup, 0, 0, -0.1f, "Skip this level?");
		GameObject restart = ClickableLabel<ClickableButtonRestart>("restart", menuObj, -12, -4, 1.489f, "Restart", true);
		GameObject toWorld = ClickableLabel<ClickableButtonBackToWorldMenu>("backToWorld", menuObj, -4, -4, 1.489f, "World", true);
		GameObject skip = ClickableLabel<ClickableButtonAskSkip>("skip", menuObj, 4, -4, 1.489f, "Skip", true);
		skip.GetComponent<ClickableButtonAskSkip>().skipLevelPopupPrefab = skipPopup;
		GameObject next = ClickableLabel<ClickableButtonNextLevel>("nextLevel", menuObj, 12, -4, 1.489f, "Next", true);
		menu.ButtonsInsideMenu = new[] { restart, toWorld, skip, next };
		ClickableButtonPause pause = Button<ClickableButtonPause>("pause", menuObj, -15, 3, -1);
		pause.icons = new[] { Tex("pauseIcon"), Tex("playIcon") };
		menu.buttonPause = pause.gameObject;
		menu.statsTime = Text("statsTime", menuObj, -6, 3, -1, string.Empty);
		menu.statsJumps = Text("statsJumps", menuObj, 0, 3, -1, string.Empty);
		menu.statsFlips = Text("statsFlips", menuObj, 6, 3, -1, string.Empty);
		menu.statsLevel = Text("statsLevel", menuObj, 11, 3, -1, "Level");
		menu.statsLevelText = menu.statsLevel;
		menu.medalTime = Hidden("menuMedalTime", menuObj, -6, 1, -1);
		menu.medalJumps = Hidden("menuMedalJumps", menuObj, 0, 1, -1);
		menu.medalFlips = Hidden("menuMedalFlips", menuObj, 6, 1, -1);

		GameObject cube = Prefab(Obj("iceCube", null, 0, 0, 0, 2, 2, 2));
		Box(cube);
		cube.AddComponent<Rigidbody>();
		cube.AddComponent<SphereController>();
		Anim(cube, 0.3f);
		Empty("iceCubeGenerator", root).AddComponent<IceCubeGenerator>().iceCubePrefab = cube;
		Obj("gravityPlane", root, 0, 0, -5, 40, 1, 40).AddComponent<gravity_plane>();

		// One small layout for every level: a box with the pickups under the middle, a death zone on the right.
		Box(Obj("floor", root, 0, -20, -24, 34, 2, 4)).gameObject.layer = 8;
		Box(Obj("ceiling", root, 0, 20, -24, 34, 2, 4)).gameObject.layer = 8;
		Box(Obj("wallLeft", root, -17, 0, -24, 2, 42, 4)).gameObject.layer = 9;
		Box(Obj("wallRight", root, 17, 0, -24, 2, 42, 4)).gameObject.layer = 9;
		GameObject pickupParticles = Prefab(Obj("pickupParticles", null, 0, 0, 0));
		for (int i = 0; i < 3; i++)
		{
			GameObject pickup = Obj("pickup" + i, root, 0, -5 - 6.25f * i, -24, 2, 2, 2);
			pickup.renderer.material.mainTexture = Tex("pickupSheet", 256, 64);
			Box(pickup, true);
			pickup.AddComponent<PickupScript>().particlePrefab = pickupParticles;
			PickupAnimation sprite = pickup.AddComponent<PickupAnimation>();
			sprite.numHorizontalTiles = 4;
			sprite.numVerticalTiles = 2;
		}
		Box(Obj("deathZone", root, 14, -17.5f, -24, 4, 3, 4), true).gameObject.AddComponent<DeathCollision>();

		if (world == 0 && level == 0)
			Text("tutorialText", root, 0, 10, -30, "Tap to drop the ice cube").AddComponent<TutorialTextController>();
		if (world == 0 && level == 1)
		{
			Portal a = Box(Obj("portalA", root, -13, -17, -24, 3, 3, 4), true).gameObject.AddComponent<Portal>();
			Portal b = Box(Obj("portalB", root, 13, 15, -24, 3, 3, 4), true).gameObject.AddComponent<Portal>();
			a.connectedPortal = b;
			b.connectedPortal = a;
		}
		if (world == 7) Obj("ununoctiumLogo", root, 0, 24, -30, 1, 1).AddComponent<UnunoctiumScaler>();
		GameObject sign = Obj("neonSign", root, -12, 24, -30, 4, 2);
		sign.renderer.material.mainTexture = Tex("neonSignSheet", 128, 128);
		AnimAnimation signAnimation = sign.AddComponent<AnimAnimation>();
		signAnimation.numHorizontalTiles = 2;
		signAnimation.numVerticalTiles = 2;
		root.AddComponent<RenderSettingsScript>();

		LevelCompletePopup(root);

		GameObject warning = Obj("textWarningFading", root, 0, 0, -60, 30, 20);
		warning.AddComponent<WarningTextController>();
		GameObject panel = Empty("warningPanel", warning);
		Text("warningText", panel, 0, 0.2f, -0.1f, "Hold the device upright");
		GameObject play = Obj("play", panel, 0, -0.3f, -0.1f, 0.2f, 0.15f);
		Box(play);
		play.AddComponent<ClickableButtonPlay>();
	}

	static void LevelCompletePopup(GameObject root)
	{
		GameObject popupObj = Obj("levelCompletePopup", root, 100, 6.7f, -33, 1, 1);
		LevelCompleteScript popup = popupObj.AddComponent<LevelCompleteScript>();
		popup.originalBackgroundTexture = Tex("popupBackground");
		popup.secretWorldUnlockedTextureBG = Tex("secretWorldUnlockedBackground");
		popup.allLevelsCompletedTextureBG = Tex("allLevelsCompletedBackground");
		popup.allStarsAchievedTextureBG = Tex("allStarsAchievedBackground");
		popup.completeAllLevelsTextureBG = Tex("completeAllLevelsBackground");
		popup.secretWorldUnlockedImage = Tex("secretWorldUnlockedImage");
		popup.allLevelsCompletedImage = Tex("allLevelsCompletedImage");
		popup.allStarsAchievedImage = Tex("allStarsAchievedImage");
		popup.completeAllLevelsImage = Tex("completeAllLevelsImage");
		popup.textLevelComplete = Text("textLevelComplete", popupObj, 17, -2, -1, string.Empty, false);
		popup.messageTime = Text("messageTime", popupObj, 4, -8, -1, "Time", false);
		popup.messageJumps = Text("messageJumps", popupObj, 4, -12, -1, "Jumps", false);
		popup.messageFlips = Text("messageFlips", popupObj, 4, -16, -1, "Turns", false);
		popup.textTime = Text("textTime", popupObj, 14, -8, -1, string.Empty, false);
		popup.textJumps = Text("textJumps", popupObj, 14, -12, -1, string.Empty, false);
		popup.textFlips = Text("textFlips", popupObj, 14, -16, -1, string.Empty, false);
		popup.medalTime = Hidden("medalTime", popupObj, 28, -8, -1, 2, 2);
		popup.medalJumps = Hidden("medalJumps", popupObj, 28, -12, -1, 2, 2);
		popup.medalFlips = Hidden("medalFlips", popupObj, 28, -16, -1, 2, 2);
		popup.textNewWorldUnlocked = Text("textNewWorldUnlocked", popupObj, 17, -20, -1, "New world unlocked!", false);
		popup.congratsMessage = Hidden("congratsMessage", popupObj, 0, -4, -2);
		popup.congratsHeader = Text("congratsHeader", popupObj, 17, -4, -2, string.Empty, false);
		popup.congratsFooter = Text("congratsFooter", popupObj, 17, -18, -2, string.Empty, false);
		popup.congratsImage = Hidden("congratsImage", popupObj, 17, -10, -2);
		popup.particlesPrefab = Prefab(Obj("particles", null, 0, 0, 0));
		GameObject rate = Prefab(Obj("rateButton", null, 10, -16, -35, 6, 3));
		Box(rate);
		rate.AddComponent<ClickableRate>();
		popup.rateButtonPrefab = rate;
		GameObject onward = Prefab(Obj("congratsNext", null, 0, -16, -35, 6, 3));
		Box(onward);
		onward.AddComponent<ClickableButtonNextLevelCompleteScreen>();
		popup.specialButtonToGoToNextScreenPrefab = onward;
		popup.ButtonsInsidePopup = new[] {
			ClickableLabel<ClickableButtonNextLevel>("popupNextLevel", popupObj, 8, -28, -1, "Next", false),
			ClickableLabel<ClickableButtonBackToWorldMenuForLevelComplete>("popupBackToWorld", popupObj, 17, -28, -1, "World", false),
			ClickableLabel<ClickableButtonRestart>("popupRestart", popupObj, 26, -28, -1, "Restart", false)
		};
	}

	static void HelpScene()
	{
		GameObject root = Root("helpScene");
		root.AddComponent<WorldScript>();
		GameObject helpObj = Empty("helpScreen", root);
		HelpScreenScript help = helpObj.AddComponent<HelpScreenScript>();
		string[] pages = {
			"Tap to drop the ice cube#and take every pickup",
			"Tilt to turn gravity",
			"Tap again to jump",
			"Buy the full game#for every world"
		};
		help.screens = new Transform[pages.Length];
		for (int i = 0; i < pages.Length; i++)
		{
			GameObject page = Obj("helpPage" + (i + 1), helpObj, 0, 4, MenuZ, 30, 30);
			Text("helpText" + (i + 1), page, 0, 0, -0.1f, pages[i]).AddComponent<Translate>();
			page.SetActiveRecursively(false);
			help.screens[i] = page.transform;
		}
		help.buttonNextScreen = ClickableLabel<ClickableButtonNextHelpPage>("nextPage", helpObj, 12, -20, MenuZ, ">", true);
		help.buttonPrevScreen = ClickableLabel<ClickableButtonPrevHelpPage>("prevPage", helpObj, -12, -20, MenuZ, "<", true);
		Button<ClickableButtonBackToMainMenu>("back", root, -14, -24, MenuZ);
	}

	static void BuyGameScene()
	{
		GameObject root = Root("buyGameScene");
		root.AddComponent<WorldScript>();
		Text("buyText", root, 0, 10, MenuZ, string.Empty).AddComponent<DemoGameBuyTextCustomDevice>();
		Button<ClickableBuyGame>("buy", root, 0, -4, MenuZ, 10, 4);
		GameObject code = Text("promoCode", root, 0, -12, MenuZ, string.Empty);
		code.transform.localScale = new Vector3(16, 3, 1);
		Box(code);
		code.AddComponent<TextField>();
		Button<ClickableButtonBackToMainMenu>("back", root, -14, -24, MenuZ);
		Empty("verifyCode", root).AddComponent<VerifyCode>();
	}
}
