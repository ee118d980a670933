/*
 * Builds the whole object tree in code through one call to Build, which fills every serialized
 * field by hand and returns the AppController. Build first creates the inactive Prefabs root, the
 * main camera, the Buttons controller and the Scenes node, and keeps them in static fields. The
 * scene and prefab builders it calls afterwards read those fields: every wired button sends its
 * messages to the Buttons object, and the game board links back to the camera and the Scenes node.
 * Each builder is made from the small helpers at the end, which create a named child, add one
 * component and return it.
 */
using UnityEngine;

/// <summary>
/// Builds what the Unity scene and its prefabs hold: the app controller with its manager, camera
/// and controllers, the eight scenes with every field of their holders filled, clips with lengths,
/// buttons wired to their ButtonsController handlers, and the prefabs. Sprite names stand for the
/// art, which is not here.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The four static fields are set part way through Build and read by the builders it calls
	/// later, so Build's order of steps matters. A second call to Build overwrites them, and only
	/// the newest tree is reachable through them.
	/// </summary>
	private static GameObject _goButtons;
	private static GameObject _goPrefabs;
	private static GameObject _goScenes;
	private static GameObject _goCamera;

	public static AppController Build()
	{
		// This must run first, because LevelButton, JewelPrefab, Tile, Fireball and the other
		// template builders parent their objects under _goPrefabs.
		_goPrefabs = Node("Prefabs", null);
		// Every template sits under this inactive root, so none is active in the hierarchy. With
		// the engine in stubs, Instantiate copies a template's own active flag, which stays true,
		// so its copies are active at the root.
		_goPrefabs.SetActive(false);

		GameObject app = Node("AppController", null);
		AppController controller = app.AddComponent<AppController>();
		GameObject manager = Node("Manager", app);
		manager.AddComponent<TextConfig>();
		manager.AddComponent<ConfigManager>();
		// The chained assignment keeps the camera in _goCamera for Board, which runs much later
		// from inside the scene builders.
		GameObject camera = _goCamera = Node("MainCamera", null);
		camera.AddComponent<Camera>();
		camera.AddComponent<ShakeCamera>();
		controller._components = new AppComponents { _goManager = manager, _goMainCamera = camera };

		GameObject controllers = Node("Controllers", app);
		// This has to exist before any Button, LevelButton or Wire call, because Wire stores
		// _goButtons as every item's message target.
		_goButtons = Node("Buttons", controllers);
		_goButtons.AddComponent<ButtonsController>();
		GameObject cameras = Node("Camera", controllers);
		GameObject landscape = Node("LandscapeCamera", cameras);
		landscape.AddComponent<Camera>();
		// The portrait slot gets the main camera itself, and the landscape slot gets the second
		// camera made here.
		cameras.AddComponent<CameraController>()._cameras = new SupportedCameras { _goMainCameraPortrait = camera, _goMainCameraLandscape = landscape };
		GameObject music = Node("Music", controllers);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicController>()._musicSources = new MusicSources { _clipMenu = Sound("menu", 120f), _clipGame = Sound("game", 120f) };
		// _goScenes is assigned here, before the initializer below runs, because Board stores it
		// as _goSceneController.
		GameObject scenes = _goScenes = Node("Scenes", controllers);
		controller._controllers = new Controllers { _goControllerButtons = _goButtons, _goControllerCamera = cameras, _goControllerMusic = music, _goControllerScenes = scenes };

		// The initializer calls the eight builders in the order written, all after the fields
		// above are set. SceneObject creates each scene as a root object, not as a child of
		// Scenes; the scenes are reached only through this ApplicationScenes.
		scenes.AddComponent<ScenesController>()._scenes = new ApplicationScenes {
			_goSceneMenu = Menu(),
			_goSceneSelectLevel = SelectLevel(),
			_goSceneGamePause = GamePause(),
			_goSceneGame = GameSceneObject(),
			_goSceneGameOver = GameOver(),
			_goSceneInstruction = Instruction(),
			_goSceneAbout = About(),
			_goSceneLevel = Level()
		};
		return controller;
	}

	private static GameObject Menu()
	{
		// The last argument becomes _eParentScene. The menu gets _eSceneEmpty there, while every
		// other scene names a real scene.
		SceneMenu scene = SceneObject<SceneMenu>("1.SceneMenu", eScenes._eSceneMenu, eScenes._eSceneEmpty);
		scene._components = new MenuComponents {
			_goUnvLogo = Panel("Logo", scene.gameObject),
			_goBtnPlay = Button("BtnPlay", scene.gameObject, "ButtonPlayMenu"),
			_goBtnMusic = MusicButton(scene.gameObject),
			_goBtnInstructions = Button("BtnInstructions", scene.gameObject, "ButtonInstMenu"),
			_goBtnAbout = Button("BtnAbout", scene.gameObject, "ButtonAboutMenu"),
			_goBtnQuit = Button("BtnQuit", scene.gameObject, "ButtonQuitGame")
		};
		return scene.gameObject;
	}

	private static GameObject SelectLevel()
	{
		SceneSelectLevel scene = SceneObject<SceneSelectLevel>("2.SceneSelectLevel", eScenes._eSceneSelectLevel, eScenes._eSceneMenu);
		// Three nodes of 20 buttons fill the 60 slots. The flat index is (node - 1) * 20 + level -
		// 1, so node 2, level 5 lands at 24. Level names restart at 1 in each node, so "5.Level"
		// appears under all three nodes.
		GameObject[] levels = new GameObject[60];
		for (int node = 1; node <= 3; node++) {
			GameObject parent = Node(node + ".Node", scene.gameObject);
			for (int level = 1; level <= 20; level++)
				levels[(node - 1) * 20 + level - 1] = LevelButton(level + ".Level", parent);
		}
		scene._components = new SelectLevelsComponenet {
			_goBtnBack = Button("BtnBack", scene.gameObject, "BackButton"),
			_goUnvCenter = Panel("Center", scene.gameObject),
			_goBtnLevelPrefab = LevelButton("LevelButton", _goPrefabs),
			_goBtnLevels = levels
		};
		// PackLine runs after the components are assigned and adds its own child to the scene
		// object.
		PackLine(scene.gameObject);
		return scene.gameObject;
	}

	// The path line through the level nodes: nine points, its LineRenderer and the scrolling line.
	private static void PackLine(GameObject parent)
	{
		GameObject go = Node("PackLine", parent);
		go.AddComponent<LineRenderer>();
		SceneLevelsPackLineEff line = go.AddComponent<SceneLevelsPackLineEff>();
		Transform[] points = new Transform[9];
		for (int i = 0; i < 9; i++) {
			points[i] = Node("Point" + (i + 1), go).transform;
			// Even indices go left and odd ones go right, while y drops by 1 per point. i = 0
			// gives (-1.5, 4), i = 1 gives (1.5, 3), and i = 8 gives (-1.5, -4).
			points[i].localPosition = new Vector3(i % 2 == 0 ? -1.5f : 1.5f, 4f - i, 0f);
		}
		line._points = new LinePoints {
			_tPoint1 = points[0], _tPoint2 = points[1], _tPoint3 = points[2], _tPoint4 = points[3], _tPoint5 = points[4],
			_tPoint6 = points[5], _tPoint7 = points[6], _tPoint8 = points[7], _tPoint9 = points[8]
		};
		line._goLine = Node("Line", go);
		line._goLine.AddComponent<MeshRenderer>();
	}

	// A level button as ButtonLevel reads it: the number from its name and its node's name.
	private static GameObject LevelButton(string name, GameObject parent)
	{
		GameObject button = Node(name, parent);
		// Every level button sends its click to the same ButtonSelectLevel handler. This builder
		// sets nothing but the object's name and its node's name to tell the 60 buttons apart.
		Wire(button, "ButtonSelectLevel");
		ButtonLevel level = Fill(button.AddComponent<ButtonLevel>());
		GameObject content = Node("1.Content", button);
		// The "1."..."4." prefixes give the children a fixed order by name. Only the background
		// and the lock have sprites; the unlocked part holds just the number text.
		Sprite("Graphics", Node("1.Background", content), "IMG_levelButton");
		GameObject locked = Node("2.Lock", content);
		Sprite("Graphics", locked, "IMG_lock");
		GameObject unlocked = Node("3.Unlock", content);
		GameObject stars = Node("4.Stars", content);
		// All three stars start from the same frame, "SPR_levelstars/1".
		level._components = new BtnLvlComponents {
			_goLock = locked,
			_goUnlock = unlocked,
			_goFntLvlNum = Text("TxtFnt", unlocked).gameObject,
			_goStar1 = Sprite("1.Graphics", Node("1.Star", stars), "SPR_levelstars/1"),
			_goStar2 = Sprite("1.Graphics", Node("2.Star", stars), "SPR_levelstars/1"),
			_goStar3 = Sprite("1.Graphics", Node("3.Star", stars), "SPR_levelstars/1")
		};
		return button;
	}

	private static GameObject GamePause()
	{
		// The pause scene names the game scene as its parent, and the game scene below names the
		// pause scene.
		SceneGamePause scene = SceneObject<SceneGamePause>("3.SceneGamePause", eScenes._eSceneGamePause, eScenes._eSceneGame);
		scene._components = new SceneGamePauseComponents {
			_goUnvLogo = Panel("Logo", scene.gameObject),
			_goBtnRestart = Button("BtnRestart", scene.gameObject, "ButttonRestartLevelPause"),
			_goBtnMusic = MusicButton(scene.gameObject),
			_goBtnInstructions = Button("BtnInstructions", scene.gameObject, "ButtonsInstPause"),
			_goBtnAbout = Button("BtnAbout", scene.gameObject, "ButtonAboutPause"),
			_goBtnBack = Button("BtnBack", scene.gameObject, "BackButton")
		};
		return scene.gameObject;
	}

	private static GameObject GameSceneObject()
	{
		SceneGame scene = SceneObject<SceneGame>("4.SceneGame", eScenes._eSceneGame, eScenes._eSceneGamePause);
		GameObject go = scene.gameObject;
		// Only the game scene and the game-over scene are given an AudioSource on the scene object
		// itself.
		go.AddComponent<AudioSource>();
		scene._sounds = new SoundGameInfo {
			_acSwap = Sound("swap", 0.2f), _acSwapBack = Sound("swapBack", 0.2f), _acJewelsDestroy = new[] { Sound("destroy", 0.3f) },
			_acBombClassic = Sound("bombAround", 0.5f), _acBombCross = Sound("bombCross", 0.5f),
			_acBombSpectrum = Sound("bombSpectrum", 0.5f), _acBombSpectrumFireball = Sound("fireball", 0.4f),
			_acMessageExcellent = Sound("excellent", 1f), _acMessageGreat = Sound("great", 1f), _acMessagePerfect = Sound("perfect", 1f),
			_acMessageHappyMoment = Sound("happyMoment", 1f), _acStarOne = Sound("star1", 0.5f), _acStarTwo = Sound("star2", 0.5f),
			_acStarThree = Sound("star3", 0.5f), _acTime = Sound("time", 0.5f), _acTutorial = Sound("tutorial", 0.5f)
		};
		scene._indicatorAnimations = new IndicatorAnimInfo {
			_moves = Clip("moves", 0.5f), _time = Clip("time", 0.5f), _block = Clip("block", 0.5f), _downfall = Clip("downfall", 0.5f), _escape = Clip("escape", 0.5f)
		};
		GameObject top = Panel("TopArea", go);
		top.AddComponent<Animation>();
		// The win goal is a plain sprite without Fill, so it has no show, hide or press clips.
		GameObject goal = Sprite("WinGoal", go, "IMG_winGoal");
		// Passing false leaves the down and release method names empty, so only a click is sent,
		// to ButtonHideLevelGoals.
		Wire(goal, "ButtonHideLevelGoals", false);
		GameObject starBar = Sprite("StarBar", top, "IMG_starBar");
		// The same top panel fills both _goUnvTopArea and _goGameTopBar. The rule texts hang under
		// the goal sprite, and the mode labels hang under the top panel.
		scene._components = new SceneGameComponents {
			_goScene = go,
			_goGame = Board(go),
			_goUnvTopArea = top,
			_goUnvGameArea = Panel("GameArea", go),
			_goGameTopBar = top,
			_goPauseBtn = Button("BtnPause", go, "ButtonPauseGame"),
			_goWinGoal = goal,
			_goWinRules = Text("Rules", goal).gameObject,
			_goRulesMoves = Text("RulesMoves", goal).gameObject,
			_goRulesTime = Text("RulesTime", goal).gameObject,
			_goRulesBlocks = Text("RulesBlocks", goal).gameObject,
			_goRulesDownfall = Text("RulesDownfall", goal).gameObject,
			_goRulesEscape = Text("RulesEscape", goal).gameObject,
			_goScore = Text("Score", top).gameObject,
			_goModeLblMoves = Text("Moves", top).gameObject,
			_goModeLblTime = Text("Time", top).gameObject,
			_goModeLblBlocksBlocks = Text("Blocks", top).gameObject,
			_goModeLblBlocksMoves = Text("BlocksMoves", top).gameObject,
			_goModeLblDownfallFalls = Text("Downfalls", top).gameObject,
			_goModeLblDownfallMoves = Text("DownfallMoves", top).gameObject,
			_goModeLblEscapeEscp = Text("Escapes", top).gameObject,
			_goModeLblEscapelMoves = Text("EscapeMoves", top).gameObject,
			_goDowngfallTarget = Sprite("DownfallTarget", top, "IMG_pearl"),
			_goTimeBg = Sprite("TimeBg", top, "IMG_timeBg"),
			_goTimeFg = Sprite("TimeFg", top, "IMG_timeFg"),
			_goMoveLess = Sprite("MoveLess", top, "IMG_moveLess"),
			_goStarBar = starBar,
			_goProgressBar = Sprite("ProgressBar", starBar, "IMG_progressBar"),
			_goStar1 = Sprite("Star1", starBar, "SPR_levelstars/1"),
			_goStar2 = Sprite("Star2", starBar, "SPR_levelstars/1"),
			_goStar3 = Sprite("Star3", starBar, "SPR_levelstars/1"),
			_goStarEffect1 = Particles("StarEffect1", starBar),
			_goStarEffect2 = Particles("StarEffect2", starBar),
			_goStarEffect3 = Particles("StarEffect3", starBar),
			_goHappyMoment = Sprite("HappyMoment", go, "IMG_happyMoment")
		};
		return go;
	}

	// The Game with its containers, prefabs, hint controller, fireballs and points.
	private static GameObject Board(GameObject parent)
	{
		GameObject go = Node("Game", parent);
		go.AddComponent<HintController>();
		Game game = go.AddComponent<Game>();
		GameObject board = Node("Board", go);
		GameObject statics = Node("Static", board), dynamic = Node("Dynamic", board), messages = Node("Messages", board);
		GameObject fireballs = Node("Fireballs", board);
		// Fireball() builds the template under the Prefabs root, and the controller here only
		// keeps a reference to it.
		fireballs.AddComponent<FireballController>()._goPrefFireball = Fireball();
		GameObject reshuffle = Sprite("Reshuffle", messages, "IMG_reshuffle");
		// The reshuffle message starts hidden under Messages.
		reshuffle.SetActive(false);
		// Fixed points per event. A jewel is worth 20 and a downfall 100, and block, ice, sand
		// castle and rope are each worth 40.
		game._scoreSystem = new ScoreSystem { _iScoreJewel = 20, _iScoreBlock = 40, _iScoreEscape = 60, _iScoreDownFall = 100, _iScoreHappyMmnt = 150,
			_iScoreStar = 100, _iScoreIce = 40, _iScoreSandCastle = 40, _iScoreRope = 40 };
		// _goMainCamera and _goSceneController come from the static fields, so this depends on
		// Build having set _goCamera and _goScenes before the scene builders ran.
		game._gameObjects = new GameObjects {
			_goMainCamera = _goCamera,
			_goGameBoard = board,
			_goGameStaticContainer = statics,
			_goTileObjContainer = Node("Tiles", statics),
			_goGameWorldDynamic = dynamic,
			_goUniversalContainer = Node("Universal", dynamic),
			_goGameObjContainer = Node("Jewels", dynamic),
			_goGameObjExplosionContainer = Node("Explosions", dynamic),
			_goFireballContainer = fireballs,
			_goMessageContainer = messages,
			_goReshuffleContainer = reshuffle,
			_goSceneController = _goScenes,
			_goPrefGameObj = JewelPrefab(),
			_goPrefGameExplosion = Explosion(),
			_goPrefTileObj = Tile(),
			_goPrefSwapEffect = Sprite("SwapEffect", _goPrefabs, "IMG_swapEffect"),
			_goPrefEscapeGenerator = Whirlpool(),
			_goPrefDownfallArrow = DownfallArrow()
		};
		return go;
	}

	private static GameObject JewelPrefab()
	{
		GameObject go = Node("Jewel", _goPrefabs);
		// Unlike the buttons, a jewel sends its down message to itself, to OnTouchDown on its own
		// behaviours, and sets no release or click method.
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = go;
		item.SendMessageOnDownMethodName = "OnTouchDown";
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		Jewel jewel = go.AddComponent<Jewel>();
		jewel._animations = new AnimInfo {
			_Create = Clip("create", 0.3f), _Select = Clip("select", 0.3f), _Swipe = Clip("swipe", 0.2f), _SwapHor = Clip("swapHor", 0.25f),
			_SwapVer = Clip("swapVer", 0.25f), _Fall = Clip("fall", 0.3f), _Hint = Clip("hint", 0.6f), _Touchdown = Clip("touchdown", 0.15f),
			_Reset = Clip("reset", 0.1f), _Hide = Clip("hide", 0.2f), _EscapeStep1 = Clip("escape1", 0.3f), _EscapeStep2 = Clip("escape2", 0.3f)
		};
		jewel._sounds = new JewelSounds { _destroyJewel = new[] { Sound("destroy1", 0.3f), Sound("destroy2", 0.3f) },
			_createBomb = new[] { Sound("createBomb", 0.4f) }, _bombExplosion = Sound("bombExplosion", 0.5f) };
		// Ice and both rope layers are made by Layer, so they start with their renderer off, while
		// the jewel sprite and the glow start visible.
		jewel._components = new JewelComponents {
			_goSprJewel = Sprite("Sprite", go, "SPR_characters/0"),
			_goSprGlow = Sprite("Glow", go, "IMG_glow"),
			_goSprIce = Layer("Ice", go, "SPR_iceblocks/0"),
			_goSprRopeBackground = Layer("RopeBg", go, "IMG_rope1"),
			_goSprRopeForground = Layer("RopeFg", go, "IMG_rope2")
		};
		return go;
	}

	private static GameObject Explosion()
	{
		GameObject go = Node("Explosion", _goPrefabs);
		go.AddComponent<Animation>();
		JewelExplosion explosion = go.AddComponent<JewelExplosion>();
		explosion._animations = new AnimExplInfo { _ExplosionCross = Clip("explosionCross", 0.4f), _ExplosionCross2x = Clip("explosionCross2x", 0.4f) };
		// Seven particle colors plus white as the default.
		explosion._colors = new ParticlesColor { _defaultColor = Color.white, _particleColor = new[] {
			new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f), new Color(1f, 1f, 0f),
			new Color(1f, 0f, 1f), new Color(0f, 1f, 1f), new Color(1f, 0.5f, 0f) } };
		explosion._goShockWave = Particles("ShockWave", go);
		explosion._goStars = Particles("Stars", go);
		explosion._goExplosionPS = Particles("ExplosionPS", go);
		explosion._goExplosionClassic = Particles("ExplosionClassic", go);
		EasyFontTextMesh score = Text("Score", go);
		// The clip is registered under the same name it carries, so it can be played as
		// "explosionScore".
		score.gameObject.AddComponent<Animation>().AddClip(Clip("explosionScore", 0.4f), "explosionScore");
		explosion._goScore = score.gameObject;
		return go;
	}

	private static GameObject Tile()
	{
		GameObject go = Sprite("Tile", _goPrefabs, "IMG_tile");
		GameObject blockObject = Node("Block", go);
		Block block = blockObject.AddComponent<Block>();
		block._goSpr = Sprite("Sprite", blockObject, "SPR_blocks/0");
		block._goExplosion = Particles("Explosion", blockObject);
		// All three block colors are white.
		block._cBlock = new[] { Color.white, Color.white, Color.white };
		return go;
	}

	private static GameObject Fireball()
	{
		GameObject go = Sprite("Fireball", _goPrefabs, "IMG_fireball");
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Fireball>()._animations = new AnimFireballInfo {
			_auxFlame = new[] { Sound("flame1", 0.4f), Sound("flame2", 0.4f) }, _show = Clip("fireballShow", 0.2f), _hide = Clip("fireballHide", 0.2f) };
		// This overrides the 0.5 second duration that Particles sets, so the fireball's shock wave
		// lasts 0.3 seconds.
		Particles("ShockWave", go).GetComponent<ParticleSystem>().duration = 0.3f;
		return go;
	}

	private static GameObject Whirlpool()
	{
		GameObject go = Node("Whirlpool", _goPrefabs);
		EscapeGenerator generator = go.AddComponent<EscapeGenerator>();
		generator._goVirBg = Sprite("Background", go, "IMG_whirpool");
		generator._goVirFg = Sprite("Foreground", go, "IMG_whirpool2");
		return go;
	}

	private static GameObject DownfallArrow()
	{
		GameObject go = Sprite("DownfallArrow", _goPrefabs, "IMG_downfallArrow");
		go.AddComponent<Downfall>();
		return go;
	}

	private static GameObject GameOver()
	{
		SceneGameOver scene = SceneObject<SceneGameOver>("5.SceneGameOver", eScenes._eSceneGameOver, eScenes._eSceneSelectLevel);
		GameObject go = scene.gameObject;
		go.AddComponent<AudioSource>();
		EasyFontTextMesh score = Text("Score", go);
		score.gameObject.AddComponent<Animation>().AddClip(Clip("textScaleUp", 0.2f), "textScaleUp");
		scene._components = new SceneGameOverComponents {
			_goUnvWindow = Panel("Window", go),
			_goBtnLevels = Button("BtnLevels", go, "BackButton"),
			_goBtnNextOrRestart = Button("BtnNextOrRestart", go, "ButtonNextOrRestart"),
			_goBtnRestartOrHome = Button("BtnRestartOrHome", go, "ButtonHomeOrRestart"),
			_goFntLevel = Text("Level", go).gameObject,
			_goFntScore = score.gameObject,
			_goFntBestScore = Text("BestScore", go).gameObject,
			_goSprStar1 = Star("Star1", go),
			_goSprStar2 = Star("Star2", go),
			_goSprStar3 = Star("Star3", go),
			_goPsStar1 = Particles("PsStar1", go),
			_goPsStar2 = Particles("PsStar2", go),
			_goPsStar3 = Particles("PsStar3", go),
			_goPsScore = Particles("PsScore", go),
			_goPsBestScore = Particles("PsBestScore", go),
			_auxWin = Sound("win", 1.5f),
			_auxLose = Sound("lose", 1.5f)
		};
		// FindChild looks for the "Graphics" sprite child that Button creates, so these lines must
		// follow the initializer. If Button stopped naming that child "Graphics", FindChild would
		// give null and reading .gameObject would throw.
		scene._components._goSprBtnNextOrRestart = scene._components._goBtnNextOrRestart.transform.FindChild("Graphics").gameObject;
		scene._components._goSprBtnRestartOrHome = scene._components._goBtnRestartOrHome.transform.FindChild("Graphics").gameObject;
		return go;
	}

	private static GameObject Star(string name, GameObject parent)
	{
		GameObject star = Sprite(name, parent, "SPR_levelstars/1");
		// Assigning .clip sets the default clip and sound of each star rather than adding named
		// entries.
		star.AddComponent<Animation>().clip = Clip("starShow", 0.4f);
		star.AddComponent<AudioSource>().clip = Sound("star", 0.5f);
		return star;
	}

	private static GameObject Instruction()
	{
		SceneInstruction scene = SceneObject<SceneInstruction>("6.SceneInstruction", eScenes._eSceneInstruction, eScenes._eSceneMenu);
		scene._components = new InstructionComponents {
			_goUnvCenter = Panel("Center", scene.gameObject),
			_goBtnBack = Button("BtnBack", scene.gameObject, "BackButton"),
			_goFntInstructions = Text("Instructions", scene.gameObject).gameObject
		};
		return scene.gameObject;
	}

	private static GameObject About()
	{
		SceneAbout scene = SceneObject<SceneAbout>("7.SceneAbout", eScenes._eSceneAbout, eScenes._eSceneMenu);
		scene._components = new AboutComponents {
			_goUnvLogo = Panel("Logo", scene.gameObject),
			_goBtnBack = Button("BtnBack", scene.gameObject, "BackButton")
		};
		return scene.gameObject;
	}

	private static GameObject Level()
	{
		SceneLevel scene = SceneObject<SceneLevel>("8.SceneLevel", eScenes._eSceneLevel, eScenes._eSceneSelectLevel);
		GameObject go = scene.gameObject;
		QuickViewController view = go.AddComponent<QuickViewController>();
		// The preview gets a fixed default offset of -0.5.
		view._fDefOffset = -0.5f;
		view._components = new ViewComponents { _goPrefTile = QuickViewTile(), _goContainerTiles = Node("Tiles", go) };
		scene._components = new SceneLevelComponents {
			_goUnvWindow = Panel("Window", go),
			_goFntTitle = Text("Title", go).gameObject,
			_goBtnBack = Button("BtnBack", go, "BackButton"),
			_goBtnPlay = Button("BtnPlay", go, "ButtonPlaySelectedLevel")
		};
		return go;
	}

	// The preview's tile: the tile on, its layers off until the preview shows them.
	private static GameObject QuickViewTile()
	{
		GameObject tile = Node("Tile", _goPrefabs);
		QuickViewTile view = tile.AddComponent<QuickViewTile>();
		// Every layer except the base tile sprite is made by Layer. Active parts use plain white,
		// and inactive ones use white at 0.3 alpha.
		view._components = new QuickViewComponents {
			_goSprTile = Sprite("Tile", tile, "IMG_tile"),
			_goSprBlock = Layer("Block", tile, "SPR_blocks/0"),
			_goSprWhirpool = Layer("Whirpool", tile, "IMG_whirpool"),
			_goSprWhirpool2 = Layer("Whirpool2", tile, "IMG_whirpool2"),
			_goSprFishka = Layer("Jewel", tile, "SPR_characters/0"),
			_goSprRope1 = Layer("Rope1", tile, "IMG_rope1"),
			_goSprRope2 = Layer("Rope2", tile, "IMG_rope2"),
			_goSprIce = Layer("Ice", tile, "SPR_iceblocks/0"),
			_cActive = Color.white,
			_cInactive = new Color(1f, 1f, 1f, 0.3f)
		};
		return tile;
	}

	private static GameObject Layer(string name, GameObject parent, string sprite)
	{
		GameObject layer = Sprite(name, parent, sprite);
		// This needs a MeshRenderer already on the object once the tk2dSprite is added. Without
		// one, GetComponent gives null and this line throws.
		layer.GetComponent<MeshRenderer>().enabled = false;
		return layer;
	}

	#region building blocks
	private static T SceneObject<T>(string name, eScenes actual, eScenes parent) where T : Scene
	{
		// Scenes are root objects. Every scene gets the same "sceneShow" and "sceneHide" clips and
		// sounds of 0.3 seconds.
		T scene = Node(name, null).AddComponent<T>();
		scene._eActualScene = actual;
		scene._eParentScene = parent;
		scene._sceneAnimations = new SceneAnimations { _acShow = Clip("sceneShow", 0.3f), _acHide = Clip("sceneHide", 0.3f) };
		scene._sceneSounds = new SceneSounds { _acShow = Sound("sceneShow", 0.3f), _acHide = Sound("sceneHide", 0.3f) };
		return scene;
	}

	public static GameObject Node(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// Setting transform.parent keeps the world position, so a child under a moved parent would
		// get a compensating local offset. Every parent here is still at the origin when its
		// children are added, and only PackLine's points set a position afterwards.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Sprite(string name, GameObject parent, string sprite)
	{
		GameObject go = Node(name, parent);
		// The sprite is chosen by name, so the sprite strings throughout this file are names
		// passed to SetSprite.
		go.AddComponent<tk2dSprite>().SetSprite(sprite);
		return go;
	}

	public static EasyFontTextMesh Text(string name, GameObject parent)
	{
		return Node(name, parent).AddComponent<EasyFontTextMesh>();
	}

	public static GameObject Particles(string name, GameObject parent)
	{
		GameObject go = Node(name, parent);
		// Every particle system starts with a 0.5 second duration, which Fireball shortens for its
		// shock wave.
		go.AddComponent<ParticleSystem>().duration = 0.5f;
		return go;
	}

	public static AnimationClip Clip(string name, float length)
	{
		// Clips carry only a name and a length, and Sound below does the same for audio clips.
		return new AnimationClip { name = name, length = length };
	}

	public static AudioClip Sound(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	// Show, hide and press clips and sounds of a scene element.
	private static T Fill<T>(T element) where T : AudioVideoComponent
	{
		element._animations = new ElementAnimations {
			_acShow = Clip("show", 0.3f), _acHide = Clip("hide", 0.2f),
			_acPressed = Clip("pressed", 0.1f), _acReleased = Clip("released", 0.1f), _acClicked = Clip("clicked", 0.1f)
		};
		element._sounds = new ElementSounds { _acPressed = Sound("press", 0.1f), _acReleased = Sound("release", 0.1f), _acClicked = Sound("click", 0.1f) };
		return element;
	}

	private static GameObject Panel(string name, GameObject parent)
	{
		GameObject go = Node(name, parent);
		Fill(go.AddComponent<UniversalAVComponents>());
		// The sprite name is "IMG_" plus the panel name in lower case, so "TopArea" becomes
		// "IMG_toparea".
		Sprite("Graphics", go, "IMG_" + name.ToLowerInvariant());
		return go;
	}

	// A button's down goes to ButtonPressed, its release to ButtonReleased, its click to its own handler.
	public static void Wire(GameObject go, string handler, bool button = true)
	{
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = _goButtons;
		// With button false both names are empty, which leaves the click handler as the only
		// message set.
		item.SendMessageOnDownMethodName = button ? "ButtonPressed" : "";
		item.SendMessageOnReleaseMethodName = button ? "ButtonReleased" : "";
		item.SendMessageOnClickMethodName = handler;
	}

	private static GameObject Button(string name, GameObject parent, string handler)
	{
		GameObject go = Node(name, parent);
		Wire(go, handler);
		Fill(go.AddComponent<ButtonFuncion>());
		// Substring(3) drops the "Btn" prefix, so "BtnPlay" becomes "IMG_play". Every name passed
		// here starts with "Btn"; a name shorter than three characters would throw.
		Sprite("Graphics", go, "IMG_" + name.Substring(3).ToLowerInvariant());
		return go;
	}

	private static GameObject MusicButton(GameObject parent)
	{
		GameObject go = Button("BtnMusic", parent, "ButtonSwitchMusic");
		// The music button is an ordinary button plus an icon sprite kept in _goSprIcon.
		go.GetComponent<ButtonFuncion>()._goSprIcon = Sprite("Icon", go, "SPR_button3/2");
		return go;
	}
	#endregion
}
