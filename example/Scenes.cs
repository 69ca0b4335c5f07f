/*
 * Registers a builder for each scene name and, when a scene is built, creates its camera,
 * controllers and child objects. References are wired straight into the public fields that the
 * scripts read. Obj underlies every helper: it parents an object, places it at a local position
 * and sets its active flag. Text, Child and Button then add a tk2dTextMesh, tk2dSprite or
 * tk2dButton on top of it. The names given here are the names Host commands take. Objects built
 * inactive, such as popups and summary screens, stay out of reach of tap, click and touch until a
 * script shows them.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The scenes, built in code as the engine's scene files would place them: only the objects and
/// fields the scripts bind. Their prefabs come from Resources/.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The keys are the names Host.Start accepts as its scene argument, e.g. RCGame.
		Engine.RegisterScene("RCOpening", Opening);
		Engine.RegisterScene("RCSplashScreen", Splash);
		Engine.RegisterScene("RCLoadingScreen", () => { MainCamera(); Obj("LoadingScreen").AddComponent<LoadingScreenController>(); });
		Engine.RegisterScene("RCGame", Game);
		Engine.RegisterScene("RCDishes", Dishes);
		Engine.RegisterScene("RCSlotMachine", SlotMachineScene);
		Engine.RegisterScene("RCMainMenu", MainMenu);
		Engine.RegisterScene("RCWorldMap", WorldMap);
		Engine.RegisterScene("RCIngredientUpgrade", IngredientUpgrade);
		Engine.RegisterScene("RCEnding", Ending);
		Engine.RegisterScene("RCTest", TestScene);
		// RCCutscene and RCCompetition hold only a camera.
		foreach (string blank in new[] { "RCCutscene", "RCCompetition" })
			Engine.RegisterScene(blank, () => MainCamera());
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are relative to the parent. With
		// no parent they are world coordinates.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		// An inactive object still exists and Find still returns it, but tap, click and touch
		// refuse it.
		go.SetActive(active);
		return go;
	}

	public static GameObject MainCamera()
	{
		// The camera sits at x 0 and y 0, so Host.Screen leaves touch points equal to world x and
		// y.
		var cam = Obj("Main Camera", null, 0, 0, -500);
		// Camera.main finds the camera by this tag, and both Host.Screen and Bowl.Follow go
		// through Camera.main.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Opening()
	{
		MainCamera();
		var opening = Obj("Opening").AddComponent<OpeningController>();
		opening.logoSprite = new[] { Obj("Logo1", opening.gameObject).AddComponent<tk2dSprite>(), Obj("Logo2", opening.gameObject).AddComponent<tk2dSprite>() };
	}

	static void Game()
	{
		var cam = MainCamera().GetComponent<Camera>();
		var zoom = Obj("CameraAnimation").AddComponent<CameraAnimation>();
		zoom.targetCamera = cam;
		// Zooms from orthographic size 460 to 384 over 1.5 s while the wall, table, food and trash
		// can grow from a scale of 0.85 to 1.
		zoom.startOrthoSizeValue = 460;
		zoom.endOrthoSizeValue = 384;
		zoom.duration = 1.5f;
		zoom.Wall = Obj("Wall", null, 0, 250, 200);
		zoom.ServeTable = Obj("ServeTable", null, 0, -150, 50);
		zoom.Food = Obj("Food", null, -300, -250, 40);
		zoom.TrashCan = Obj("TrashCan", null, 450, -250, 40);
		zoom.startWallSizeValue = zoom.startTableSizeValue = zoom.startFoodSizeValue = zoom.startTrashCanSizeValue = new Vector3(0.85f, 0.85f, 1);
		zoom.endWallSizeValue = zoom.endTableSizeValue = zoom.endFoodSizeValue = zoom.endTrashCanSizeValue = Vector3.one;
		var level = Obj("LevelController").AddComponent<LevelController>();
		// LevelController reaches the zoom through this field and gets a 90-second round.
		level.cameraAnimation = zoom;
		level.gameTimeInSecond = 90;
		Obj("CustomerSpawner").AddComponent<CustomerSpawner>();
		Obj("RecipeController").AddComponent<RecipeController>();
		Obj("CustomerData").AddComponent<CustomerData>();
		Obj("TutorialController").AddComponent<TutorialController>();
		for (int i = 1; i <= 2; i++)
		{
			// The formula -150 + 100 i puts Bowl1 at x -50 and Bowl2 at x 50.
			var bowl = Obj("Bowl" + i, null, -150 + 100 * i, -200, 30);
			bowl.AddComponent<Bowl>();
			bowl.AddComponent<tk2dSprite>().SetSprite("bowl_small");
			bowl.AddComponent<BoxCollider>().size = new Vector3(80, 60, 10);
			var tracker = bowl.AddComponent<AreaTargetTracker>();
			tracker.range = 120;
			// The tracker starts off. Bowl turns it on only while the bowl is carried and turns it
			// off at drag end.
			tracker.enabled = false;
			bowl.AddComponent<BowlTracker>();
		}
		var pool = Obj("DrinksPool").AddComponent<SpawnPool>();
		// "drinks" is the name PoolManager lists this pool under.
		pool.poolName = "drinks";
		pool.prefabs = new[] { (GameObject)Resources.Load("Drinks") };
		for (int i = 1; i <= 6; i++)
		{
			// Six slots run from x -430 to -80 in steps of 70, and slotNumber runs from 1 to 6
			// like the names.
			var slot = Obj("DrinkSlot" + i, null, -500 + 70 * i, -80, 40).AddComponent<DrinkSlots>();
			slot.slotNumber = i;
			slot.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 80, 10);
			slot.productImage = Child(slot.gameObject, "Product").gameObject;
			slot.quantityLabel = Obj("Quantity", slot.gameObject);
			slot.quantityLabel.AddComponent<tk2dTextMesh>();
			// The queue count and the lid start hidden.
			slot.queueQuantityLabel = Obj("Queue", slot.gameObject, 0, 0, 0, false);
			slot.queueQuantityLabel.AddComponent<tk2dTextMesh>();
			slot.Lid = Obj("Lid", slot.gameObject, 0, 0, -1, false);
		}
		var ocha = Obj("OchaSlot", null, 450, -80, 40).AddComponent<Ocha>();
		ocha.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 80, 10);
		// A tap on the slot or on its buy button sends OchaClicked to the Ocha object. The popup
		// starts hidden, and its two buttons send BuyOcha and CloseOchaScreen.
		Button(ocha.gameObject, ocha.gameObject, "OchaClicked");
		ocha.productImage = Child(ocha.gameObject, "Product").gameObject;
		ocha.quantityLabel = Obj("Quantity", ocha.gameObject);
		ocha.quantityLabel.AddComponent<tk2dTextMesh>();
		ocha.BuyButton = Obj("OchaBuyButton", ocha.gameObject, 0, -50);
		Button(ocha.BuyButton, ocha.gameObject, "OchaClicked");
		ocha.PopUpOchaScreen = Obj("PopUpOcha", null, 0, 0, -50, false);
		Button(Obj("BuyOchaButton", ocha.PopUpOchaScreen, -60), ocha.gameObject, "BuyOcha");
		Button(Obj("CloseOchaButton", ocha.PopUpOchaScreen, 60), ocha.gameObject, "CloseOchaScreen");
		// Each gameplay scene builds its own wealth display. It is not kept across loads.
		Wealth();
	}

	static void Dishes()
	{
		MainCamera();
		var dishes = Obj("DishesController").AddComponent<DishesController>();
		// Sets a 60-second round.
		dishes.roundTime = 60;
		Obj("BowlSlot", null, -350, -200, 210).AddComponent<BowlSpawner>().gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 10);
		var plate = Obj("Plate", null, 0, 0, 0).AddComponent<PlateController>();
		plate.tag = "Bowl";
		plate.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 50, 10);
		plate.objSprite = Obj("PlateSprite", plate.gameObject);
		// The plate sprite's renderer starts disabled, so show reports it as hidden.
		plate.objSprite.AddComponent<MeshRenderer>().enabled = false;
		Obj("Sink", null, 0, -80, 200).AddComponent<SinkController>().gameObject.AddComponent<BoxCollider>().size = new Vector3(220, 100, 10);
		// The sponge starts at y 1000, far above the sink at y -80.
		var sponge = Obj("Sponge", null, 300, 1000, 205).AddComponent<SpongeController>();
		sponge.gameObject.AddComponent<BoxCollider>().size = new Vector3(40, 40, 10);
		sponge.gameObject.AddComponent<TrailRenderer>();
		var water = Obj("Water", null, 0, -80, 195).AddComponent<WaterController>();
		water.gameObject.AddComponent<BoxCollider>().size = new Vector3(220, 100, 10);
		water.water = Obj("WaterSprite", water.gameObject);
		water.water.AddComponent<tk2dAnimatedSprite>();

		// The summary starts inactive with a goal score of 900. Stars and highlights sit at x
		// -100, 0 and 100.
		var summary = Obj("SummaryScreen", null, 0, 0, -100, false).AddComponent<DishesSummaryScreen>();
		dishes.summaryScreen = summary.gameObject;
		summary.goalScore = 900;
		GameObject s = summary.gameObject;
		summary.star1 = Obj("Star1", s, -100); summary.star2 = Obj("Star2", s); summary.star3 = Obj("Star3", s, 100);
		summary.bright1 = Obj("Bright1", s, -100); summary.bright2 = Obj("Bright2", s); summary.bright3 = Obj("Bright3", s, 100);
		summary.score1 = Text(s, "Score"); summary.score2 = Text(s, "BowlCount");
		summary.totalMoney = Text(s, "TotalMoney"); summary.totalDiamond = Text(s, "TotalDiamond");
		summary.scoreBar = Obj("ScoreBar", s);
		summary.starBar = Child(s, "StarBar").gameObject;
		summary.topText = Child(s, "TopText").gameObject;
		summary.videoButton = Child(s, "VideoButton").gameObject;
		// The video, retry, next-level and menu buttons all send their messages to the summary
		// object.
		Button(summary.videoButton, s, "OnVideoButton");
		Button(Obj("RetryButton", s), s, "OnRetry");
		Button(Obj("NextButton", s), s, "OnNextLevel");
		Button(Obj("MenuButton", s), s, "OnReturnMenu");
		// The notification is hidden inside the summary, so it stays hidden when the summary is
		// shown until it is activated itself.
		summary.notificationObject = Obj("Notification", s, 0, 0, -10, false);
		summary.notificationText = Text(summary.notificationObject, "NotificationText").GetComponent<tk2dTextMesh>();
		Button(Obj("CloseNotifButton", summary.notificationObject), s, "OnCloseNotif");
		// The share button sends OnClick to its own ShareMinigame.
		var share = Obj("ShareButton", s, 200, -200).AddComponent<ShareMinigame>();
		Button(share.gameObject, share.gameObject, "OnClick");
		Wealth();
	}

	static void SlotMachineScene()
	{
		MainCamera();
		var machine = Obj("SlotMachine").AddComponent<SlotMachine>();
		// There are three reels of seven tiles. Reel n sits at x -200 + 200 n and tile k at local
		// y 100 k, so each reel stacks from 0 to 600.
		machine.lines = new Line[3];
		for (int n = 0; n < 3; n++)
		{
			var line = Obj("Line" + (n + 1), machine.gameObject, -200 + 200 * n, -300).AddComponent<Line>();
			line.idx = n;
			line.items = new Tile[7];
			for (int k = 0; k < 7; k++)
			{
				// Tiles are named Tile001 to Tile007 within each reel, so Host needs #n to pick a
				// reel's tile.
				var tile = Obj("Tile00" + (k + 1), line.gameObject, 0, 100 * k).AddComponent<Tile>();
				tile.idx = k;
				tile.gameObject.AddComponent<tk2dSprite>();
				// Symbols cycle by k % PayData.totalSymbols. If that were 5, tiles 5 and 6 would
				// repeat symbols 0 and 1.
				tile.SetTileType(k % PayData.totalSymbols);
				line.items[k] = tile;
			}
			machine.lines[n] = line;
		}
		var inspector = Obj("SlotMachineInspector").AddComponent<SlotMachineInspector>();
		inspector._slotMachineSystem = machine;
		inspector.BlackFilter = Child(inspector.gameObject, "BlackFilter");
		inspector.CasinoObject = Obj("Casino", inspector.gameObject);
		inspector.Jackpot = Obj("Jackpot", inspector.gameObject).AddComponent<tk2dSpriteAnimator>();
		inspector.ResultSprite = Child(inspector.gameObject, "Result");
		inspector.ResultAmount = Text(inspector.ResultSprite.gameObject, "ResultAmount").GetComponent<tk2dTextMesh>();
		inspector.ResultCurrency = Child(inspector.ResultSprite.gameObject, "ResultCurrency");
		// BackButton sends OnBackPressed to the inspector, not to the machine.
		Button(Obj("BackButton", null, -450, 300), inspector.gameObject, "OnBackPressed");
		for (int n = 0; n < 3; n++)
		{
			var button = Obj("BetButton" + (n + 1), null, -200 + 200 * n, -450);
			button.AddComponent<tk2dSprite>().SetSprite("bet" + (n + 1) + "_up");
			button.AddComponent<tk2dSpriteAnimator>();
			button.AddComponent<tk2dUIItem>();
			var bet = button.AddComponent<SlotMachineButton>();
			bet._slotMachine = machine;
			bet.buttonSlot = n;
			// Delays of 0, 0.1 and 0.2 s stagger the three buttons, and each button's sprite
			// switches between betN_up and betN_down.
			bet.animationDelay = 0.1f * n;
			bet.onButtonDownSprite = "bet" + (n + 1) + "_down";
			bet.onButtonUpSprite = "bet" + (n + 1) + "_up";
		}
		Wealth();
	}

	static void MainMenu()
	{
		MainCamera();
		var menu = Obj("MainMenu").AddComponent<MainMenuController>();
		// m is the controller's object and receives every button message. p is the panel that
		// holds the buttons.
		GameObject m = menu.gameObject, p = menu.menuPanel = Obj("MenuPanel");
		// The back button starts hidden.
		menu.backButton = Button("BackButton", p, m, "OnBackButtonPress", false);
		menu.goButton = Obj("Go Button", p, 0, -300, 0, false);
		// Go Button uses a tk2dUIItem, not a tk2dButton, and starts hidden. Host's click drives it
		// and a bare tap does not, and both are refused until the button is shown.
		var go = menu.goButton.AddComponent<tk2dUIItem>();
		go.sendMessageTarget = m;
		go.SendMessageOnClickMethodName = "OnStartGame";
		menu.newGameButton = Button("NewGameButton", p, m, "OnNewGame");
		menu.continueButton = Button("ContinueButton", p, m, "OnContinue");
		menu.exitButton = Button("ExitButton", p, m, "OnExitGame");
		menu.profileButton = Button("ProfileButton", p, m, "OnProfile");
		menu.socialPlatformButton = Button("SocialPlatformButton", p, m, "OnSocialPlatformButton");
		menu.socialPlatformButton.AddComponent<tk2dSprite>();
		foreach (string page in new[] { "PhotoBook", "RecipeBook", "Credits", "Premium", "FreeStuff", "DailyReward" })
			Button(page + "Button", p, m, "On" + page);
		Button("TwitterButton", p, m, "OnPostTwitter");
		menu.rotatingLight = Obj("Light1", p, -300, 200).transform;
		menu.rotatingLight2 = Obj("Light2", p, 300, 200).transform;
		menu.antenna = Button("Antenna", p, m, "OnAntennaPress");
		menu.windmill = Button("Windmill", p, m, "OnWindmillPress");
		menu.boyChar = Button("Boy", p, m, "OnSelectBoy");
		// Boy and girl are moved after creation to x -150 and 150, each with a 150 by 300
		// collider.
		menu.boyChar.transform.localPosition = new Vector3(-150, -100, 0);
		menu.boyChar.AddComponent<BoxCollider>().size = new Vector3(150, 300, 10);
		menu.girlChar = Button("Girl", p, m, "OnSelectGirl");
		menu.girlChar.transform.localPosition = new Vector3(150, -100, 0);
		menu.girlChar.AddComponent<BoxCollider>().size = new Vector3(150, 300, 10);
		menu.boyCharColor = Obj("BoyColor", menu.boyChar);
		// Only the boy's colour overlay starts visible.
		menu.girlCharColor = Obj("GirlColor", menu.girlChar, 0, 0, 0, false);
		menu.charImage = Child(p, "CharImage").gameObject;
		menu.charImage.transform.localPosition = new Vector3(280, 0, 0);
		menu.arrow = Obj("Arrow", p);
		menu.nameText = Text(p, "NameText").GetComponent<tk2dTextMesh>();
		menu.musicButton = Button("MusicButton", p, m, "OnToggleMusic").AddComponent<tk2dSprite>();
		menu.musicButton.SetSprite("music-on-button");
		menu.soundButton = Button("SoundButton", p, m, "OnToggleSound").AddComponent<tk2dSprite>();
		menu.soundButton.SetSprite("sound-on-button");
		menu.versionText = Text(p, "VersionText").GetComponent<tk2dTextMesh>();
		Text(p, "ProfileText");
		menu.photobookPrefab = (GameObject)Resources.Load("Menu/PhotoBook");
		menu.recipebookPrefab = (GameObject)Resources.Load("Menu/RecipeBook");
		menu.creditsPrefab = (GameObject)Resources.Load("Menu/Credits");
		menu.dailyRewardsPrefab = (GameObject)Resources.Load("Menu/DailyRewards");
		// Both social platform prefab fields share one asset.
		menu.GPGUIPrefab = menu.GameCenterUIPrefab = (GameObject)Resources.Load("Menu/SocialPlatform");

		// The profiles sit at y -2000 under the panel, with three slots at x -300, 0 and 300.
		var profiles = Obj("ProfileController", p, 0, -2000).AddComponent<ProfileController>();
		profiles.profiles = new Profile[3];
		for (int i = 0; i < 3; i++)
		{
			var slot = Obj("Profile" + i, profiles.gameObject, -300 + 300 * i).AddComponent<Profile>();
			slot.id = i;
			slot.gameObject.AddComponent<tk2dUIItem>();
			foreach (string label in new[] { "ButtonTxt", "ChapterTxt", "MoneyTxt", "DiamondTxt", "StarsTxt" })
				Text(slot.gameObject, label + i);
			profiles.profiles[i] = slot;
		}
	}

	static void WorldMap()
	{
		MainCamera();
		var map = Obj("WorldMap").AddComponent<WorldMapController>();
		GameObject m = map.gameObject;
		map.backgroundMap = Child(m, "BackgroundMap").gameObject;
		map.cloud1 = Obj("Cloud1", null, 0, 0, -50);
		map.cloud2 = Obj("Cloud2", null, 0, 0, -50);
		map.backButton = Button("MapBackButton", m, m, "OnBackPressed");
		map.soundButton = Button("SoundButton", m, m, "OnToggleSound");
		map.soundButton.AddComponent<tk2dSprite>().SetSprite("sound-on-button");
		map.musicButton = Button("MusicButton", m, m, "OnToggleMusic");
		map.musicButton.AddComponent<tk2dSprite>().SetSprite("music-on-button");
		map.starIndicator = Obj("StarIndicator", m);
		map.totalStarsText = Text(map.starIndicator, "TotalStars");
		for (int i = 0; i < 5; i++)
		{
			// Cities 0 to 4 step from (-400, -100) to (400, 100), moving 200 across and 50 up each
			// time.
			var city = Obj("City" + i, null, -400 + 200 * i, -100 + 50 * i).AddComponent<MapCityController>();
			city.levelNum = i;
			city.gameObject.AddComponent<tk2dSprite>();
			// Each city sends CityClicked to itself, and levelNum equals the index, starting at 0.
			Button(city.gameObject, city.gameObject, "CityClicked");
			city.house = Child(city.gameObject, "House" + i).gameObject;
			city.titleText = Text(city.gameObject, "Title" + i);
			city.arrow = Obj("Arrow" + i, city.gameObject, 0, 60);
			city.chapterPrefab = (GameObject)Resources.Load("WorldMap/ChapterDialog");
			city.levelPrefab = (GameObject)Resources.Load("WorldMap/LevelDialogNew");
		}
		var casino = Obj("Casino", null, 300, 200).AddComponent<MapCasinoController>();
		// The casino's tk2dUIItem is added and bound in one step, so it is the item that Host's
		// click drives.
		casino.UIitem = casino.gameObject.AddComponent<tk2dUIItem>();
		casino.CasinoDialog = (GameObject)Resources.Load("WorldMap/CasinoDialog");
		var airport = Obj("Airport", null, 400, -250);
		airport.AddComponent<AirportController>();
		Button(airport, airport, "AirportClicked");
		Obj("Cow", null, 500, -300).AddComponent<AnimalController>().animalName = "cow";
		Obj("Windmill", null, -450, 200).AddComponent<WindmillController>();
		Wealth();
	}

	static void IngredientUpgrade()
	{
		MainCamera();
		var shop = Obj("IngredientsShop").AddComponent<IngredientsShopController>();
		// The upgrade detail starts hidden.
		shop.UpgradeDetail = Obj("UpgradeDetail", shop.gameObject, 0, 0, -10, false);
		Button("IngredientsButton", shop.gameObject, shop.gameObject, "OnIngredientsButtonPress");
	}

	static void Ending()
	{
		MainCamera();
		var ending = Obj("Ending").AddComponent<EndingController>();
		ending.mainChar = Child(ending.gameObject, "MainChar").gameObject;
		ending.endingText = Text(ending.gameObject, "EndingText");
		// The ending text starts hidden, and a tap on the Ending object sends OnImageTap to
		// itself.
		ending.endingText.SetActive(false);
		Button(ending.gameObject, ending.gameObject, "OnImageTap");
	}

	/// <summary>
	/// The developer scene: the secure-values screen, and the small parts no game scene of this
	/// build holds (the upgrade bar, the highlight lines).
	/// </summary>
	static void TestScene()
	{
		MainCamera();
		Obj("Test").AddComponent<Test>();
		var bar = Obj("UpgradeBar", null, 0, -300).AddComponent<UpgradeLoadingBar>();
		bar.FillBar = Obj("FillBar", bar.gameObject).AddComponent<tk2dClippedSprite>();
		bar.remainingTime = Text(bar.gameObject, "RemainingTime").GetComponent<tk2dTextMesh>();
		var lines = Obj("HighlightLine").AddComponent<HighlightLine>();
		lines.LineRendererPrefab = (GameObject)Resources.Load("UI/HighlightLineRenderer");
		// Three points form a peak: left, top and right, each 100 from the origin.
		lines.path = new[] { new Vector3(-100, 0, 0), new Vector3(0, 100, 0), new Vector3(100, 0, 0) };
	}

	/// <summary>
	/// Works like the other Button but creates the object first. It returns the object rather than
	/// the tk2dButton.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string message, bool active = true)
	{
		var go = Obj(name, parent, 0, 0, 0, active);
		Button(go, target, message);
		return go;
	}

	/// <summary>The money and diamond display.</summary>
	static void Wealth()
	{
		// Sits at (300, 350), with the money and diamond labels as its children.
		var wealth = Obj("Wealth", null, 300, 350).AddComponent<WealthIndicatorController>();
		wealth.moneyText = Text(wealth.gameObject, "MoneyText");
		wealth.diamondText = Text(wealth.gameObject, "DiamondText");
	}

	/// <summary>
	/// Returns the GameObject, so callers that need the tk2dTextMesh call GetComponent.
	/// </summary>
	static GameObject Text(GameObject parent, string name)
	{
		var go = Obj(name, parent);
		go.AddComponent<tk2dTextMesh>();
		return go;
	}

	static tk2dSprite Child(GameObject parent, string name)
	{
		// Returns the sprite component, so callers take .gameObject when they need the object.
		return Obj(name, parent).AddComponent<tk2dSprite>();
	}

	/// <summary>A tk2d button on the object that sends the message to the target when pressed.</summary>
	public static tk2dButton Button(GameObject go, GameObject target, string message)
	{
		// When this button is enabled, Host's bare tap sends messageName to targetObject.
		var button = go.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		return button;
	}

	static void Splash()
	{
		MainCamera();
		var logo = Obj("Logo").AddComponent<LogoAnimationController>();
		logo.Spotlight = new[] { Obj("Spotlight1", null, -300).transform, Obj("Spotlight2", null, 300).transform };
		logo.Spotlight[0].eulerAngles = new Vector3(0, 0, 20);
		// The spotlights at x -300 and 300 are turned 20 and -20 degrees about z.
		logo.Spotlight[1].eulerAngles = new Vector3(0, 0, -20);
		logo.StarAnimation = Obj("Star", logo.gameObject).AddComponent<tk2dSpriteAnimator>();
		// Title and neon start hidden, with delays of 1.5 s and 2 s set for them.
		logo.TitleGO = Obj("Title", logo.gameObject, 0, 0, 0, false);
		logo.TitleAnimation = logo.TitleGO.AddComponent<tk2dSpriteAnimator>();
		logo.NeonAnimation = Obj("Neon", logo.gameObject, 0, 0, 0, false);
		logo.TitleAnimationDelay = 1.5f;
		logo.NeonAnimationDelay = 2f;
	}
}
