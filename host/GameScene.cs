/*
 * Builds the whole game scene in code: the sheep and its gear, the managers for sound, challenges,
 * colouring, platforms, ads and cloud saves, the pool of reusable pickups, and then every UI
 * canvas. Build creates objects one after another and keeps local references to them, writing
 * those references into fields of UI, sheepController, challengeManager and the other components
 * as it goes. BuildUnlocks and BuildGameOver fill their canvases from the same references. The
 * name lists at the top drive several loops, so an item's spelling and position decide object
 * names, prices and the names other code later looks up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using static Parts;

// scene 1, "game": what the editor scene holds, built in code; placeholders stand for art
static class GameScene
{
	/// <summary>
	/// In Sheep, Hats, Wheels, Toobs and Umbrellas, "random" is the last entry. BuildUnlocks prices
	/// it at 300, and sheepMats and sheepHats drop it, so index i of those arrays still matches
	/// entry i here.
	/// </summary>
	public static readonly string[] Sheep = { "white", "black", "slydog", "varsity", "superg", "spotty", "digi", "decoy", "spidey", "panthera", "midnight", "thebat", "weaver", "grey", "lofty", "random" };
	public static readonly string[] Hats = { "flatty", "tallboy", "berserker", "beanie", "emperor", "bubba", "drifter", "carrera", "bonanza", "spartan", "cattleman", "trucker", "hugger", "random" };
	public static readonly string[] Wheels = { "yellow", "purple", "red", "blue", "green", "grey", "random" };
	public static readonly string[] Toobs = { "orange", "blue", "pink", "green", "yellow", "red", "random" };
	public static readonly string[] Umbrellas = { "green", "pink", "blue", "yellow", "orange", "red", "random" };
	/// <summary>
	/// Worlds has no "random" entry, and every world costs a flat 150.
	/// </summary>
	public static readonly string[] Worlds = { "summer", "fall", "winter", "sugar_rush" };
	/// <summary>
	/// Each name is used three times: as the name of its list entry object, as name + "Panel" for
	/// its unlock box, and as the dictionary key that the assignments after the loop read back.
	/// </summary>
	public static readonly string[] Challenges = { "screamingEagle", "highScoreChamp", "appleHappy", "gemHunter", "crateHound", "trooper", "blueGiant" };
	/// <summary>
	/// These ten names are copied into platformManager. They are a subset of Platforms.Names,
	/// leaving out start_1, reward_1, sky_2, river_start_1 and river_end_1.
	/// </summary>
	public static readonly string[] Platforms = { "sky_1", "water_1", "barrels_1", "cliff_left_1", "cliff_right_1", "barn_1", "barn_2", "bridge_1", "bridge_2", "field_1" };

	public static void Build()
	{
		// Clearing the map first stops canvas-to-camera entries from an earlier Build from
		// carrying over if the scene is built again.
		drawnBy.Clear();
		// creation order stands for the script execution order: the sheep, sound and challenges
		// wake before UI, whose Awake and Start read them
		var sheep = Obj("George", z: 0);
		sheep.tag = "Player";
		var SC = sheep.Add<sheepController>();
		sheep.Add<CharacterController>();
		// Each tuple gives the parameter, delay and method name that Engine.AnimationEvent
		// receives for this Animator.
		sheep.Anim(("sliding", 0.6f, "slideEnd"), ("aerialJumping", 0.15f, "middleAerialJump"), ("aerialJumping", 0.4f, "endAerialJump"));
		var sheepMesh = Obj("sheep", sheep);
		// The sheep starts with the "white" material, the first name in Sheep.
		sheepMesh.Add<SkinnedMeshRenderer>(r => { r.sharedMesh = Mesh("sheep"); r.sharedMaterial = new Material("white"); });
		var sheepObjects = Obj("sheepObjects", sheep);
		var hatsParent = Obj("sheepObjectsHats", sheep);
		// The three bones are empty markers at fixed local heights on the sheep: top at y 0.6,
		// bottom at y 0.2, and front at y 0.5 pushed forward to z 0.4.
		var topBone = Obj("centerTopEndBone", sheep, y: 0.6f);
		var bottomBone = Obj("centerBottomEndBone", sheep, y: 0.2f);
		var frontBone = Obj("frontEndBone", sheep, y: 0.5f, z: 0.4f);
		var innertube = Obj("innertube", sheepObjects).Model("toob");
		innertube.Add<innertube>();
		var barrow = Obj("wheelbarrow", sheepObjects).Model("wheelbarrow");
		barrow.Add<wheelbarrow>();
		var brolly = Obj("umbrella", sheepObjects).Model("umbrella");
		brolly.Add<umbrella>();
		// The magnet and the splash start inactive; the innertube, wheelbarrow and umbrella start
		// active.
		var magnet = Obj("magnet", sheepObjects, active: false).Model("magnet");
		var splash = Obj("splash", sheep, active: false);
		splash.Add<ParticleSystem>();
		var shadow = Obj("shadow", sheep).Model("shadow");
		// The death cloud is made at the scene root rather than under the sheep. The object
		// itself, not the value Engine.Prefab returns, is what sheepController.deathCloudParticle
		// receives at the end of Build.
		var deathCloud = Obj("deathCloud");
		deathCloud.Add<ParticleSystem>();
		Engine.Prefab(deathCloud);

		var sound = Obj("audioManager");
		var AM = sound.Add<audioManager>();
		// Three AudioSources are added to the one audio manager object.
		for (int i = 0; i < 3; i++) sound.Add<AudioSource>();
		AM.musicClips = new[] { Clip("music_1"), Clip("music_2"), Clip("music_3") };
		AM.buttonClick = Clip("buttonClick"); AM.unlocked = Clip("unlocked"); AM.apple = Clip("apple"); AM.gem = Clip("gem");
		AM.crate = Clip("crate"); AM.jump = Clip("jump"); AM.aerialJump = Clip("aerialJump"); AM.pickup = Clip("pickup");
		AM.dead = Clip("dead"); AM.umbrellaStart = Clip("umbrellaStart"); AM.waterLoop = Clip("waterLoop");
		AM.appleCountDown = Clip("appleCountDown"); AM.splashBig = Clip("splashBig"); AM.newHighScore = Clip("newHighScore");
		AM.openGiftIntro = Clip("openGiftIntro");
		AM.farmAnimals = new[] { Clip("cow"), Clip("pig"), Clip("goat") };
		AM.randomAmbient = new[] { Clip("wind"), Clip("birds") };

		var CM = Obj("challengeManager").Add<challengeManager>();
		// The unlock canvas is made here so the manager has its canvas at once; the per-challenge
		// boxes are added to it later, in the challenge loop.
		var challengeUnlockCanvas = Canvas("challengeUnlockCanvas");
		CM.challengeCanvas = challengeUnlockCanvas.GetComponent<Canvas>();

		var UIobj = Obj("UI");
		var UIS = UIobj.Add<UI>();

		var cam = Obj("Main Camera", x: 0, y: 3.25f, z: -4f);
		cam.tag = "MainCamera";
		cam.Add<Camera>(c => c.farClipPlane = 60f);
		cam.Add<CameraMove>(c => c.sheep = sheep);
		// GetComponent<Camera>() only finds a camera because the Camera was added to this object
		// two lines earlier; if the order is swapped, sheepCam stays null.
		cam.Add<skyAnimate>(s => { s.sheepCam = cam.GetComponent<Camera>(); s.clouds_fg_mat = new Material("clouds_fg"); });

		Obj("objectPool").Add<objectPool>(p =>
		{
			// Each pooled pickup gets its child name and the animation trigger that Star hands to
			// the animation event.
			p.star = Star("star", "starObj", "throw"); p.gemStar = Star("gemStar", "gemStarObj", "spin");
			p.frogSplash = Star("frogSplash", "frogSplashObj", "splash");
			p.crate = Crate(); p.apple = Apple(); p.chicken = Chicken(); p.frog = Frog();
		});

		var colors = Obj("coloringManager").Add<coloringManager>();
		colors.atlasMat = new Material("atlas"); colors.appleMat = new Material("apple"); colors.platform = new Material("platform");
		colors.textureAtlasSummer = Tex("atlas_summer"); colors.textureAtlasFall = Tex("atlas_fall");
		colors.textureAtlasWinter = Tex("atlas_winter"); colors.textureAtlasSugarRush = Tex("atlas_sugar_rush");
		colors.platformSummer = Tex("platform_summer"); colors.platformFall = Tex("platform_fall");
		colors.platformWinter = Tex("platform_winter"); colors.platformSugarRush = Tex("platform_sugar_rush");
		colors.appleTexRed = Tex("apple_red"); colors.appleTexGreen = Tex("apple_green");

		// ToArray gives the manager its own copy of the name list. TestingPlatforms is set to an
		// empty array rather than left null.
		Obj("platformManager").Add<platformManager>(p => { p.platforms = Platforms.ToArray(); p.TestingPlatforms = new string[0]; });
		var ads = Obj("UnityAdManager").Add<UnityAdManager>();
		var cloud = Obj("googleCloud").Add<googleCloud>();
		var modal = Obj("modalConfirm").Add<modalConfirm>();
		var gift = Obj("giftHighScore").Add<giftHighScore>();
		// The curved-world controller starts inactive, and UI holds the object through
		// curvedWorldGO.
		var curved = Obj("curvedWorld", active: false);
		curved.Add<CurvedWorld_Controller>();
		UIS.curvedWorldGO = curved;

		// the canvases
		var main = Canvas("uiCanvas");
		UIS.uiCanvas = main.GetComponent<Canvas>();
		UIS.scoreText = Text("scoreText", main, "0");
		// The score text and the high-score bar each get a RectTransform with a fixed size: 120 by
		// 50 and 200 by 50.
		UIS.scoreRect = UIS.scoreText.gameObject.Add<RectTransform>(r => r.sizeDelta = new Vector2(120, 50));
		UIS.scoreParentRect = Obj("scoreParent", main).Add<RectTransform>(r => r.sizeDelta = new Vector2(200, 50));
		UIS.appleScoreText = Text("appleScoreText", main, "0");
		UIS.gemScoreText = Text("gemScoreText", main, "0");
		UIS.highScoreBar = Slider("highScoreBar", main);
		UIS.highScoreBarRect = UIS.highScoreBar.gameObject.Add<RectTransform>(r => r.sizeDelta = new Vector2(200, 50));
		UIS.highScoreStar = Obj("highScoreStar", main);
		UIS.highScoreStarObj = Obj("highScoreStarObj", UIS.highScoreStar);
		UIS.highScoreStarObj.Anim();
		// These buttons live on the main canvas and are stored on sheepController, but their click
		// handlers are methods of UI.
		SC.buttonPause = Button("pauseButton", main, UIS.openPause);
		SC.buttonUnlocks = Button("unlocksButton", main, UIS.openUnlocks);
		SC.buttonChallenges = Button("challengesButton", main, UIS.openChallenges);
		// Makes an object named name + "PickUp" on the main canvas with a child named name + "Bar"
		// whose Image starts with fillAmount 0. The bar comes back through the out parameter and
		// the parent through the return value.
		GameObject PickUpBar(string name, out GameObject bar)
		{
			var go = Obj(name + "PickUp", main);
			bar = Obj(name + "Bar", go);
			bar.Add<Image>(i => i.fillAmount = 0);
			return go;
		}
		// For "magnet" this gives magnetPickUp holding magnetBar; each of the four pickups fills
		// two UI fields with one call.
		UIS.pickUpMagnetGO = PickUpBar("magnet", out UIS.loadingBarMagnet);
		UIS.pickUpWheelbarrowGO = PickUpBar("wheelbarrow", out UIS.loadingBarWheelbarrow);
		UIS.pickUpAppleX2GO = PickUpBar("appleX2", out UIS.loadingBarAppleX2);
		UIS.pickUpUmbrellaGO = PickUpBar("umbrella", out UIS.loadingBarUmbrella);

		var pause = Canvas("pauseCanvas");
		UIS.uiPauseCanvas = pause.GetComponent<Canvas>();
		UIS.uiPausePanel = Obj("pausePanel", pause);
		Button("resumeButton", UIS.uiPausePanel, UIS.prepUnpause);
		Button("optionsButton", UIS.uiPausePanel, UIS.openOptions);
		Button("cloudButton", UIS.uiPausePanel, UIS.openCloud);
		Button("quitButton", UIS.uiPausePanel, UIS.quitGame);
		UIS.uiOptionsPanel = Obj("optionsPanel", pause);
		UIS.soundToggle = Obj("soundToggle", UIS.uiOptionsPanel).Add<Toggle>();
		// Each toggle's value-changed event is wired to its UI handler through Engine.Wire, the
		// same way Button wires clicks.
		Engine.Wire(UIS.soundToggle.onValueChanged, UIS.optionsToggleSound);
		UIS.tutorialToggle = Obj("tutorialToggle", UIS.uiOptionsPanel).Add<Toggle>();
		Engine.Wire(UIS.tutorialToggle.onValueChanged, UIS.optionsToggleTutorial);
		// The swipe sensitivity slider runs from 10 to 200.
		UIS.swipeSensitivitySlider = Obj("swipeSensitivitySlider", UIS.uiOptionsPanel).Add<Slider>(s => { s.minValue = 10; s.maxValue = 200; });
		Button("optionsCloseButton", UIS.uiOptionsPanel, UIS.closeOptions);
		UIS.uiCloudPanel = Obj("cloudPanel", pause);
		Button("cloudSaveButton", UIS.uiCloudPanel, cloud.cloudSaveGame);
		Button("cloudLoadButton", UIS.uiCloudPanel, cloud.cloudLoadGame);
		// The chained assignment puts the same Text and Slider on both UI and googleCloud, so a
		// change made by either one shows in the same place.
		UIS.uiCloudStatusTXT = cloud.statusTXT = Text("cloudStatusTXT", UIS.uiCloudPanel);
		UIS.uiCloudLoadingBar = cloud.gameRestartLoadingBar = Slider("cloudLoadingBar", UIS.uiCloudPanel);
		Button("cloudCloseButton", UIS.uiCloudPanel, UIS.closeCloud);

		var unpause = Canvas("unpauseCanvas");
		UIS.uiUnpauseCanvas = unpause.GetComponent<Canvas>();
		var countdown = Obj("unpauseCountdown", unpause);
		countdown.Add<uiUnpauseAnim>();
		// The countdown Animator is kept as uiUnpauseAC, with one event at delay 3 that names
		// uiUnPauseGame.
		UIS.uiUnpauseAC = countdown.Anim(("unPauseGame", 3f, "uiUnPauseGame"));

		// Both helpers run after UI, sheepController, challengeManager, modalConfirm and
		// UnityAdManager exist, because they write into those components or wire buttons to them.
		BuildUnlocks(UIS, SC, CM, modal);
		BuildGameOver(UIS, ads);

		var tutorial = Canvas("tutorialCanvas");
		UIS.uiTutorialCanvas = tutorial.GetComponent<Canvas>();
		var tutorialPanels = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// next is copied per loop pass so each lambda keeps its own value. Panel 1 (i = 0)
			// calls tutorial_switch_panel(2), and panel 4 calls it with 5.
			int next = i + 2;
			tutorialPanels[i] = Obj("tutorialPanel" + (i + 1), tutorial);
			// The fifth panel gets no Next button, only a Close button.
			if (i < 4) Button("tutorialNext" + (i + 1), tutorialPanels[i], () => UIS.tutorial_switch_panel(next));
			Button("tutorialClose" + (i + 1), tutorialPanels[i], UIS.tutorial_close);
		}
		UIS.uiTutorialPanel1 = tutorialPanels[0]; UIS.uiTutorialPanel2 = tutorialPanels[1]; UIS.uiTutorialPanel3 = tutorialPanels[2];
		UIS.uiTutorialPanel4 = tutorialPanels[3]; UIS.uiTutorialPanel5 = tutorialPanels[4];

		var giftCanvas = Canvas("giftCanvas");
		UIS.uiGiftCanvas = giftCanvas.GetComponent<Canvas>();
		UIS.uiGiftHighScorePanel = Obj("giftPanel", giftCanvas);
		// The gift buttons are wired to giftHighScore methods, and the component keeps the button
		// objects, not the Button components.
		gift.buttonOpen = Button("giftOpenButton", UIS.uiGiftHighScorePanel, gift.openGiftCrate).gameObject;
		gift.buttonContinue = Button("giftContinueButton", UIS.uiGiftHighScorePanel, gift.giftContinue).gameObject;
		gift.giftCrate = Obj("giftCrate", UIS.uiGiftHighScorePanel);
		gift.giftCrateObj = Obj("giftCrateObj", gift.giftCrate);
		gift.giftCrateObj.Anim();
		gift.giftGem = Obj("giftGem", gift.giftCrate);
		gift.gemParticles = Obj("gemParticles", gift.giftCrate).Add<ParticleSystem>();
		gift.giftApple = Obj("giftApple", gift.giftCrate);
		gift.appleParticles = Obj("appleParticles", gift.giftCrate).Add<ParticleSystem>();
		gift.giftTitle = Text("giftTitle", UIS.uiGiftHighScorePanel, "New High Score!");
		UIS.screenSpaceCam = Obj("screenSpaceCam").Add<Camera>();
		// The gift canvas is listed as drawn by screenSpaceCam, so by the Parts rule it shows only
		// while that camera is on.
		drawnBy[UIS.uiGiftCanvas] = UIS.screenSpaceCam;

		// the challenge list and the unlock boxes challengeManager presents
		var challenges = Canvas("challengeCanvas");
		UIS.uiChallengeCanvas = challenges.GetComponent<Canvas>();
		UIS.uiChallengePanel = Obj("challengePanel", challenges);
		Button("challengesCloseButton", UIS.uiChallengePanel, UIS.closeChallenges);
		var entries = new Dictionary<string, GameObject>();
		foreach (var name in Challenges)
		{
			// The entry is stored under its challenge name; names repeating in Challenges would
			// overwrite earlier entries.
			var entry = entries[name] = Obj(name, UIS.uiChallengePanel);
			// Each entry holds a checkBG with a check child and a progress slider.
			Obj("check", Obj("checkBG", entry));
			Slider("progressSlider", entry);
			// The unlock box goes under challengeUnlockCanvas, not under the list panel, and its
			// Close button calls closeChallengePanel.
			var box = Obj(name + "Panel", challengeUnlockCanvas);
			Button(name + "Close", box, CM.closeChallengePanel);
		}
		CM.screamingEagle = entries["screamingEagle"]; CM.highScoreChamp = entries["highScoreChamp"]; CM.appleHappy = entries["appleHappy"];
		CM.gemHunter = entries["gemHunter"]; CM.crateHound = entries["crateHound"]; CM.trooper = entries["trooper"]; CM.blueGiant = entries["blueGiant"];
		// Transform.Find only searches direct children, which is where the loop put each name +
		// "Panel" box. A misspelled name returns null, and .gameObject then throws.
		CM.screamingEaglePanel = challengeUnlockCanvas.transform.Find("screamingEaglePanel").gameObject;
		CM.highScoreChampPanel = challengeUnlockCanvas.transform.Find("highScoreChampPanel").gameObject;
		CM.appleHappyPanel = challengeUnlockCanvas.transform.Find("appleHappyPanel").gameObject;
		CM.gemHunterPanel = challengeUnlockCanvas.transform.Find("gemHunterPanel").gameObject;
		CM.crateHoundPanel = challengeUnlockCanvas.transform.Find("crateHoundPanel").gameObject;
		CM.trooperPanel = challengeUnlockCanvas.transform.Find("trooperPanel").gameObject;
		CM.blueGiantPanel = challengeUnlockCanvas.transform.Find("blueGiantPanel").gameObject;

		var fade = Canvas("fadeInCanvas");
		UIS.uiFadeInCanvas = fade.GetComponent<Canvas>();

		// the sheep's parts
		UIS.sheep = sheepMesh;
		// Dropping the last entry, "random", leaves 15 materials whose indices match Sheep:
		// sheepMats[1] is "black", as is Sheep[1].
		UIS.sheepMats = Sheep.Where(s => s != "random").Select(s => new Material(s)).ToArray();
		UIS.innertube = SC.sheepInnertube = innertube;
		UIS.wheelbarrow = SC.sheepWheelbarrow = barrow;
		UIS.umbrella = SC.sheepUmbrella = brolly;
		SC.sheepMagnet = magnet;
		SC.sheepObjects = sheepObjects;
		SC.sheepObjectsHats = hatsParent;
		SC.centerTopEndBone = topBone; SC.centerBottomEndBone = bottomBone; SC.frontEndBone = frontBone;
		// Each of the 13 hats becomes an inactive child of sheepObjectsHats named after the hat,
		// all sharing the "hats" material.
		SC.sheepHats = Hats.Where(h => h != "random").Select(h => Obj(h, hatsParent, active: false).Model("hats")).ToArray();
		SC.sheepInnertubeSplash = splash;
		SC.sheepShadow = shadow;
		SC.deathCloudParticle = deathCloud;
	}

	/// <summary>
	/// Builds the unlock canvas: a top panel with one button per category, a category panel per
	/// list in which every item gets a button carrying its unlock component, and the confirm
	/// dialog. Afterwards it looks up the challenge-locked items by name for challengeManager.
	/// </summary>
	static void BuildUnlocks(UI UIS, sheepController SC, challengeManager CM, modalConfirm modal)
	{
		var canvas = Canvas("unlockCanvas");
		UIS.uiUnlockCanvas = canvas.GetComponent<Canvas>();
		UIS.uiUnlockPanel = Obj("unlockPanel", canvas);
		UIS.uiUnlockGemsAvailable = Obj("gemsAvailable", canvas);
		UIS.uiUnlockGemCountTXT = Text("unlockGemCountTXT", UIS.uiUnlockGemsAvailable);
		Button("unlockCloseButton", UIS.uiUnlockPanel, UIS.closeUnlocks);

		modal.modalConfirmPanel = Obj("modalConfirmPanel", canvas);
		modal.icon = Obj("modalIcon", modal.modalConfirmPanel).Add<Image>();
		// Passing null as onClick wires no listener to the yes and no buttons here.
		modal.noButton = Button("noButton", modal.modalConfirmPanel, null);
		modal.yesButton = Button("yesButton", modal.modalConfirmPanel, null);

		// Creates the panel "unlock" + title + "Panel" and an opening button on the top panel that
		// passes the lower-cased title to openUnlockPanel. For each item it creates a button named
		// key + "_" + item, and passes that button, its title Text and its inactive challenge-text
		// object to add.
		GameObject Category(string title, string key, out GameObject[] checks, string[] items, System.Action<GameObject, string, Text, GameObject> add)
		{
			var panel = Obj("unlock" + title + "Panel", canvas);
			Button("unlock" + title + "Button", UIS.uiUnlockPanel, () => UIS.openUnlockPanel(title.ToLower()));
			Button(key + "BackButton", panel, UIS.closeUnlockPanels);
			var list = new List<GameObject>();
			foreach (var item in items)
			{
				var button = Button(key + "_" + item, panel, null).gameObject;
				// World buttons get no check here; classWorld makes its own iconCheck, so Worlds
				// passes out _ and no checks array is stored.
				if (key != "world") list.Add(Obj(item + "Check", button, active: false));
				add(button, item, Text(key + "_" + item + "_title", button), Obj(key + "_" + item + "_challenge", button, active: false));
			}
			checks = list.ToArray();
			return panel;
		}
		// Cost calls Line, which creates b.name + "_costLine" the first time. The later Line(b) in
		// each category finds that same child instead of making a second one, because Find runs
		// before the ?? fallback.
		Text Cost(GameObject b) => Text(b.name + "_cost", Line(b));
		GameObject Lock(GameObject b) => Obj(b.name + "_lock", b);
		GameObject Line(GameObject b) => b.transform.Find(b.name + "_costLine")?.gameObject ?? Obj(b.name + "_costLine", b);
		// "random" always costs 300 in the categories that use Price: sheep "white" costs 100 and
		// sheep "random" costs 300.
		int Price(string item, int cost) => item == "random" ? 300 : cost;
		var gems = UIS.uiUnlockGemCountTXT;

		UIS.uiUnlockSheepPanel = Category("Sheep", "sheep", out UIS.sheepChecks, Sheep, (b, item, title, ch) => b.Add<classSheep>(c =>
		{
			c.name = item; c.sheepTitle = item; c.sheepTitleTXT = title; c.cost = Price(item, 100); c.costTXT = Cost(b);
			c.iconLock = Lock(b); c.costLine = Line(b); c.availableGems = gems; c.challengeUnlockTXT = ch;
			// weaver, grey and lofty are the sheep marked as challenge unlocks; the same three are
			// looked up for challengeManager at the end.
			c.isChallengeUnlock = item == "weaver" || item == "grey" || item == "lofty";
		}));
		UIS.uiUnlockHatsPanel = Category("Hats", "hat", out UIS.sheepHatChecks, Hats, (b, item, title, ch) => b.Add<classHat>(c =>
		{
			c.name = item; c.hatTitle = item; c.hatTitleTXT = title; c.cost = Price(item, 75); c.costTXT = Cost(b);
			c.iconLock = Lock(b); c.costLine = Line(b); c.availableGems = gems; c.challengeUnlockTXT = ch;
			c.isChallengeUnlock = item == "cattleman" || item == "trucker" || item == "hugger";
		}));
		UIS.uiUnlockWheelsPanel = Category("Wheels", "wheels", out UIS.sheepWheelChecks, Wheels, (b, item, title, ch) => b.Add<classWheels>(c =>
		{
			c.name = item; c.wheelsTitle = item; c.wheelsTitleTXT = title; c.cost = Price(item, 50); c.costTXT = Cost(b);
			c.iconLock = Lock(b); c.costLine = Line(b); c.availableGems = gems;
		}));
		UIS.uiUnlockToobsPanel = Category("Toobs", "toob", out UIS.sheepToobChecks, Toobs, (b, item, title, ch) => b.Add<classToob>(c =>
		{
			c.name = item; c.toobTitle = item; c.toobTitleTXT = title; c.cost = Price(item, 50); c.costTXT = Cost(b);
			c.iconLock = Lock(b); c.costLine = Line(b); c.availableGems = gems;
		}));
		UIS.uiUnlockUmbrellasPanel = Category("Umbrellas", "umbrella", out UIS.sheepUmbrellaChecks, Umbrellas, (b, item, title, ch) => b.Add<classUmbrella>(c =>
		{
			c.name = item; c.umbrellaTitle = item; c.umbrellaTitleTXT = title; c.cost = Price(item, 50); c.costTXT = Cost(b);
			c.iconLock = Lock(b); c.costLine = Line(b); c.availableGems = gems;
		}));
		// The world category passes key "world", so its buttons are named world_summer, world_fall
		// and so on.
		UIS.uiUnlockWorldsPanel = Category("Worlds", "world", out _, Worlds, (b, item, title, ch) => b.Add<classWorld>(c =>
		{
			c.name = item; c.worldTitle = item; c.worldTitleTXT = title; c.cost = 150; c.costTXT = Cost(b);
			c.iconLock = Lock(b); c.iconCheck = Obj(item + "Check", b, active: false); c.costLine = Line(b); c.availableGems = gems;
			c.challengeUnlockTXT = ch; c.isChallengeUnlock = item == "sugar_rush";
		}));

		// GetComponentsInChildren with true includes inactive objects. First throws if no button
		// has the name, so these lookups depend on the key + "_" + item naming in Category.
		GameObject Find(string name) => canvas.GetComponentsInChildren<Transform>(true).First(t => t.gameObject.name == name).gameObject;
		CM.sugarRushWorld = Find("world_sugar_rush");
		CM.cattlemanHat = Find("hat_cattleman"); CM.truckerHat = Find("hat_trucker"); CM.huggerHat = Find("hat_hugger");
		CM.weaverSheep = Find("sheep_weaver"); CM.greySheep = Find("sheep_grey"); CM.loftySheep = Find("sheep_lofty");
	}

	/// <summary>
	/// Builds the game-over canvas and stores every text, panel, animated star and button on UI.
	/// The ad button calls UnityAdManager.ShowAd, and restart calls UI.gameRestart.
	/// </summary>
	static void BuildGameOver(UI UIS, UnityAdManager ads)
	{
		var canvas = Canvas("gameOverCanvas");
		UIS.uiGameOverCanvas = canvas.GetComponent<Canvas>();
		UIS.uiGameOverAppleCount = Text("gameOverAppleCount", canvas);
		UIS.uiGameOverGemCount = Text("gameOverGemCount", canvas);
		UIS.gameOverScore = Text("gameOverScore", canvas);
		UIS.gameOverHighScore = Text("gameOverHighScore", canvas);
		UIS.gameOverScoreStar = Obj("gameOverScoreStar", canvas);
		UIS.gameOverScoreStarObj = Obj("gameOverScoreStarObj", UIS.gameOverScoreStar);
		UIS.gameOverScoreStarObj.Anim();
		UIS.uiGameOverLeftPanelBonus = Obj("bonusPanel", canvas);
		UIS.uiGameOverBonusStarAC = Obj("bonusStar", UIS.uiGameOverLeftPanelBonus).Anim();
		UIS.uiGameOverLeftPanelReward = Obj("rewardPanel", canvas);
		UIS.uiGameOverAdRewardGems = Text("adRewardGems", UIS.uiGameOverLeftPanelReward);
		UIS.uiGameOverAdRewardStarAC = Obj("adRewardStar", UIS.uiGameOverLeftPanelReward).Anim();
		// The ad button is stored as its GameObject, next to a blank object of its own.
		UIS.uiGameOverAdButton = Button("adButton", canvas, ads.ShowAd).gameObject;
		UIS.uiGameOverAdButtonBlank = Obj("adButtonBlank", canvas);
		UIS.uiGameOverTipTXT = Text("tipTXT", canvas);
		UIS.uiGameOverFinalGemsTXT = Text("finalGemsTXT", canvas);
		UIS.gameRestartButton = Button("restartButton", canvas, UIS.gameRestart);
		UIS.gameRestartLoadingBar = Slider("restartLoadingBar", canvas);
	}

	// pooled prefabs, taken out of the scene as assets are
	static GameObject Star(string name, string child, string trigger)
	{
		var root = Obj(name);
		// The child mesh takes the child's name, and the material takes the root's name: starObj
		// uses material "star".
		var obj = Obj(child, root).Model(name);
		obj.Add<deactivateParentGO>();
		// deactivateParentGO sits on the child, and its animation event names
		// deactivateParentGameObject at delay 0.5 after the trigger.
		obj.Anim((trigger, 0.5f, "deactivateParentGameObject"));
		return Engine.Prefab(root);
	}

	static GameObject Apple()
	{
		var root = Obj("apple");
		var c = root.Add<apple>();
		root.Add<CapsuleCollider>();
		// The apple mesh and shadow hang under appleParent, not the root; the collider and the
		// apple component stay on the root.
		c.appleParent = Obj("appleParent", root);
		c.appleObj = Obj("appleObj", c.appleParent).Model("apple");
		c.appleObj.Anim();
		c.appleShadow = Obj("appleShadow", c.appleParent).Model("shadow");
		return Engine.Prefab(root);
	}

	static GameObject Crate()
	{
		var root = Obj("crate");
		var c = root.Add<crate>();
		root.Add<BoxCollider>();
		c.crateObj = Obj("crateObj", root).Model("crate");
		c.crateObj.Anim();
		c.crateShadow = Obj("crateShadow", root).Model("shadow");
		// The crate root carries the collider and the crate component; the crate mesh, its shadow
		// and an animated gem are its children.
		c.gem = Obj("crateGem", root).Model("gem");
		c.gem.Anim();
		return Engine.Prefab(root);
	}

	static GameObject Chicken()
	{
		var root = Obj("chicken");
		var c = root.Add<chicken>();
		root.Add<CapsuleCollider>();
		// The Animator goes on the chicken root, with an event named resetChicken at delay 1 after
		// chickenPostJump.
		root.Anim(("chickenPostJump", 1f, "resetChicken"));
		root.Add<AudioSource>(a => a.clip = Clip("cluck"));
		root.Add<destroyTrigger>();
		c.chickenObj = Obj("chickenObj", root);
		c.chickenObj.Add<SkinnedMeshRenderer>(r => { r.sharedMesh = Mesh("chicken"); r.sharedMaterial = new Material("chicken"); });
		c.chickenShadow = Obj("chickenShadow", root).Model("shadow");
		return Engine.Prefab(root);
	}

	static GameObject Frog()
	{
		var root = Obj("frog");
		// The lambda creates frogObj while Add runs, so the Find below can already see it.
		root.Add<frog>(f => f.frogObj = Obj("frogObj", root).Model("frog"));
		root.Add<AudioSource>(a => a.clip = Clip("croak"));
		root.Add<AudioSource>(a => a.clip = Clip("frogSplash"));
		// Find only looks at direct children, which is where frogObj was made.
		var obj = root.transform.Find("frogObj").gameObject;
		obj.Anim(("launch", 0.9f, "generateFrogWaterParticle"));
		obj.Add<frogParticle>();
		return Engine.Prefab(root);
	}
}
