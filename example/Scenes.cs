/*
 * Builds every scene of the game in code. Start passes buildList and Build to Host, and Host calls
 * Build with a scene index each time it loads a scene. Build clears the shared added list and runs
 * that scene's builder. Each builder creates objects with Obj and behaviours with Add, and Add
 * records every MonoBehaviour in added. After the builder, Build adds a GameManager if the scene
 * has none, then runs Fill over the recorded behaviours so any public reference left unset becomes
 * a placeholder. Components attached with AddComponent directly are never recorded, so Fill leaves
 * them alone. The player and scrap prefabs made in MainMenu are taken out of the scene with
 * Host.Prefab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the game's scene files hold, made in code: the build list, and for each scene the
/// objects its scripts use, wired as the jobs need. Every other serialized reference gets a
/// blank placeholder from Fill.
/// </summary>
public static class Scenes {
	/// <summary>
	/// A scene's position in this array is the index that Build switches on. Other code depends on
	/// these positions: GameController treats 2 as character select, LevelSelect loads 4 and 5, the
	/// pause menu's quit loads 1 and Credits returns to "menu".
	/// </summary>
	public static readonly string[] buildList = { "Main_Menu", "menu", "CharSelect_menu", "LevelSelect", "Factory_final", "converyerBelt", "Practice", "ScoreScreen", "Credits" };
	static readonly string[] characters = { "Brawler", "Tinker", "Scout", "Heavy" };
	/// <summary>
	/// Behaviours created through Add during the current Build. It is cleared at the start of each
	/// Build, so Fill only visits the scene being built.
	/// </summary>
	static List<MonoBehaviour> added = new List<MonoBehaviour>();

	public static void Start() {
		Host.Start(buildList, Build);
	}

	static void Build(int index) {
		added.Clear();
		switch (index) {
		case 0: MainMenu(); break;
		case 1: Menu(); break;
		case 2: CharSelect(); break;
		case 3: LevelSelect(); break;
		case 4: Stage(false, false); break;
		case 5: Stage(false, true); break;
		case 6: Stage(true, false); break;
		case 7: ScoreScreen(); break;
		case 8: Credits(); break;
		}
		// CharSelect and Stage create their own GameManager, so this check keeps those scenes from
		// getting a second one.
		if (!added.OfType<GameManager>().Any()) {
			Add<GameManager>(Obj("GameManager"));
		}
		// Fill runs only after the whole scene is wired, so placeholders go only to references the
		// builder left unset.
		added.ForEach(Fill);
	}

	/// <summary>
	/// As the engine deserializes a scene: an unset array is empty, an unset string is "", and
	/// here an unset reference (or array entry) is a blank placeholder on a child object (a
	/// hidden one for a canvas).
	/// </summary>
	static void Fill(MonoBehaviour c) {
		// Only public instance fields are visited. Private fields, properties and fields of types
		// that are not engine objects (other than strings and arrays) are left untouched.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			Type type = f.FieldType;
			object value = f.GetValue(c);
			if (type == typeof(string) && value == null) {
				f.SetValue(c, "");
			} else if (type.IsArray && value == null) {
				f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
			} else if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType())) {
				Array array = (Array)value;
				for (int i = 0; i < array.Length; i++) {
					if (array.GetValue(i) == null) {
						array.SetValue(Blank(type.GetElementType(), c, f.Name + i), i);
					}
				}
			} else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && value == null) {
				f.SetValue(c, Blank(type, c, f.Name));
			}
		}
	}

	/// <summary>
	/// Assets, meaning engine objects that are neither components nor GameObjects (a Sprite or an
	/// AudioClip, for instance), are made directly and only given a name. Everything else gets a
	/// new child object of the owner, carrying a Renderer.
	/// </summary>
	static UnityEngine.Object Blank(Type type, Component owner, string name) {
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) {
			var asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		GameObject go = Obj(name, owner.gameObject, type != typeof(Canvas));
		go.AddComponent<Renderer>();
		if (type == typeof(GameObject)) {
			return go;
		}
		// A Transform placeholder is the new child's own transform, since every object already has
		// one. Other component types are added to the child.
		return type == typeof(Transform) ? go.transform : go.AddComponent(type);
	}

	/// <summary>
	/// With no parent the object is a scene root. Inactive roots and children stay hidden until
	/// something activates them.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Only MonoBehaviours go into added. Plain components such as Collider2D are returned but are
	/// never filled.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component, new() {
		T c = go.AddComponent<T>();
		if (c is MonoBehaviour mb) {
			added.Add(mb);
		}
		return c;
	}

	/// <summary>
	/// Shorthand for making a named child object and attaching a recorded component of type T to
	/// it.
	/// </summary>
	static T Child<T>(string name, GameObject parent, bool active = true) where T : Component, new() {
		return Add<T>(Obj(name, parent, active));
	}

	/// <summary>
	/// The listener goes onto the button's existing onClick, so callers can add more listeners
	/// afterwards; they run in the order they were added.
	/// </summary>
	static Button Button(string name, GameObject parent, UnityAction onClick) {
		Button button = Child<Button>(name, parent);
		button.onClick.AddListener(onClick);
		return button;
	}

	static Text Label(string name, GameObject parent, string text, bool active = true) {
		Text label = Child<Text>(name, parent, active);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Explicit navigation: down goes to the next control, up to the one before.
	/// </summary>
	static void Chain(params Selectable[] controls) {
		// For example Chain(a, b, c) sets a down to b, b up to a, b down to c and c up to b. The
		// ends do not wrap, and fewer than two controls sets nothing. Host.Navigate follows these
		// links when Vertical_P1 moves to 1 or -1.
		for (int i = 1; i < controls.Length; i++) {
			controls[i - 1].selectOnDown = controls[i];
			controls[i].selectOnUp = controls[i - 1];
		}
	}

	/// <summary>
	/// The clip is a new AudioClip that carries only a name.
	/// </summary>
	static AudioSource Source(string clip, GameObject go) {
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	/// <summary>
	/// Title screen, with the persistent game object (GameController, GameSetup, the characters),
	/// the audio manager and the UI's event system, marked to stay.
	/// </summary>
	static void MainMenu() {
		// Scene 0 creates the objects meant to outlast later loads. GameController's Awake keeps
		// this object and destroys later copies.
		GameObject game = Obj("GameController");
		GameController controller = Add<GameController>(game);
		// Not filled: characterSelect registers the ready splash, and Start makes the arrays.
		GameSetup setup = game.AddComponent<GameSetup>();
		// The scrap prefab gets a collider and is then removed from the scene, so scrap appears
		// only as copies made by GameController.spawnScrap.
		controller.scrap = Obj("Scrap");
		controller.scrap.AddComponent<Collider2D>();
		Host.Prefab(controller.scrap);
		// One character entry per name in characters, each built as its own prefab by Character.
		setup.list = characters.Select(Character).ToArray();

		GameObject audio = Obj("AudioManager");
		AudioManager manager = Add<AudioManager>(audio);
		manager.menuMusic = Source("menu", audio);
		// ChangeMusic is given the same clip that menuMusic plays.
		Add<ChangeMusic>(audio).menuMusic = manager.menuMusic.clip;
		manager.efxSource = Source("effect", Obj("efxSource", audio));
		manager.factoryMusic = Source("factory", Obj("factoryMusic", audio));
		manager.conveyerMusic = Source("conveyer", Obj("conveyerMusic", audio));
		manager.practiceMusic = Source("practice", Obj("practiceMusic", audio));
		manager.creditsMusic = Source("credits", Obj("creditsMusic", audio));

		Add<DontDestroy>(Obj("EventSystem"));
		Title_screen title = Add<Title_screen>(Obj("TitleScreen"));
		AudioClip select = new AudioClip { name = "select" };
		// Clicking start first calls title.start, then plays the select clip through the audio
		// manager, because listeners run in the order they were added.
		Button start = Button("startButton", title.gameObject, title.start);
		start.onClick.AddListener(() => manager.PlaySingle(select));
		// Host.Navigate moves the selection by calling Select, so this makes the start button the
		// current selection and a submit command presses it.
		start.Select();
	}

	/// <summary>
	/// A player prefab (scaled 2): PlayController on the root, the hill marker, a lightning bolt,
	/// particles and the glow (last child, flipped).
	/// </summary>
	static GameSetup.Character Character(string name) {
		// The player object is built with a fixed layout: KOH, Bolt, Sparks and then Glow as its
		// children, in that order.
		GameObject player = Obj(name);
		player.tag = "Player";
		player.layer = 9;
		player.transform.localScale = new Vector3(2, 2, 1);
		player.AddComponent<Collider2D>();
		PlayController playcon = Add<PlayController>(player);
		// The hill marker starts hidden. Describe reports "on the hill" only while it is active.
		playcon.KOH = Obj("KOH", player, false);
		GameObject bolt = Obj("Bolt", player);
		bolt.AddComponent<Renderer>();
		Add<LightningBolt>(bolt);
		GameObject sparks = Obj("Sparks", player);
		sparks.AddComponent<Collider>();
		Add<ParticlePosition>(sparks);
		Add<ParticleRotation>(sparks);
		GameObject glow = Obj("Glow", player);
		glow.transform.localScale = new Vector3(-1, 1, 1);
		glow.AddComponent<Renderer>();
		Add<GlowColour>(glow);
		// Removing the prefab from the scene keeps it out of messages and lookups. Players only
		// appear as the copies made in GameController.spawnPlayers.
		Host.Prefab(player);
		return new GameSetup.Character { prefab = player, pic = name, superLength = 5 };
	}

	/// <summary>
	/// Only the main canvas starts active. menuCanvas lists the three canvases in the order main,
	/// mode, options.
	/// </summary>
	static void Menu() {
		MenuManager menu = Add<MenuManager>(Obj("MenuManager"));
		GameObject mainCanvas = Obj("MainMenuCanvas");
		GameObject modeCanvas = Obj("GameModeCanvas", null, false);
		GameObject optionsCanvas = Obj("OptionsMenuCanvas", null, false);
		menu.mainMenu = mainCanvas;
		menu.menuCanvas = new[] { mainCanvas, modeCanvas, optionsCanvas };
		menu.mainMenuCanvas = mainCanvas.AddComponent<Canvas>();
		menu.optionsMenuCanvas = optionsCanvas.AddComponent<Canvas>();
		modeCanvas.AddComponent<Canvas>();

		Main_menu main = Add<Main_menu>(mainCanvas);
		main.buttonState = 1;
		main.optionsButton = Button("optionsButton", mainCanvas, menu.optionsMenu).gameObject;
		main.playButton = Button("playButton", mainCanvas, menu.playGame).gameObject;
		main.quitButton = Button("quitButton", mainCanvas, menu.quitGame).gameObject;
		Obj("selectCog", mainCanvas).AddComponent<Animation>();

		Game_mode mode = Add<Game_mode>(modeCanvas);
		mode.buttonState = 1;
		mode.practiceButton = Button("practiceButton", modeCanvas, mode.Practice).gameObject;
		mode.singleButton = Button("vsButton", modeCanvas, mode.VS).gameObject;
		mode.multiButton = Button("kingButton", modeCanvas, mode.King).gameObject;
		// ButtonSelect on the mode canvas is pointed at the VS button, and the one on the options
		// canvas at the graphics button.
		Add<ButtonSelect>(modeCanvas).selectButton = mode.singleButton.GetComponent<Button>();
		mode.modeDescription = Child<Text>("modeDescription", modeCanvas);
		mode.imageVS = Child<Image>("imageVS", modeCanvas);
		mode.imageKOH = Child<Image>("imageKOH", modeCanvas);
		mode.singleOptions = Settings(modeCanvas, mode);

		Options options = Add<Options>(optionsCanvas);
		options.buttonState = 1;
		options.controlsButton = Button("controlsButton", optionsCanvas, options.loadControls).gameObject;
		options.graphicsButton = Button("graphicsButton", optionsCanvas, options.loadGraphics).gameObject;
		options.audioButton = Button("audioButton", optionsCanvas, options.loadAudio).gameObject;
		options.creditsButton = Button("creditsButton", optionsCanvas, options.loadCredits).gameObject;
		Add<ButtonSelect>(optionsCanvas).selectButton = options.graphicsButton.GetComponent<Button>();
		// The controls window is hidden, and its Controller refers back to the options canvas.
		options.controlsWindow = Obj("controlsWindow", optionsCanvas, false);
		Add<Controller>(options.controlsWindow).optionsMenu = optionsCanvas;
		Label("controls", options.controlsWindow, "Move: stick  Jump: A  Back: B  Pause: Start");
		options.graphicsWindow = Graphics(optionsCanvas);
		options.audioWindow = Sound(optionsCanvas);
	}

	/// <summary>
	/// The match settings panel: rows mode, lives, time and players (the AI row), each a
	/// scrollbar with one button per step; every button confirms.
	/// </summary>
	static GameObject Settings(GameObject modeCanvas, Game_mode mode) {
		// The panel starts hidden and shares the mode canvas's description text and both mode
		// images.
		GameObject panel = Obj("SingleSettings", modeCanvas, false);
		SingleSettings settings = Add<SingleSettings>(panel);
		settings.gameMode = modeCanvas;
		settings.modeDescription = mode.modeDescription;
		settings.imageVS = mode.imageVS;
		settings.imageKOH = mode.imageKOH;
		// The rows have 3, 10, 5 and 3 entries. The lives row counts 1 to 9 and then adds
		// "unlimited lives".
		string[][] rows = {
			new[] { "free-for-all", "single", "teams" },
			Enumerable.Range(1, 9).Select(n => n + " lives").Append("unlimited lives").ToArray(),
			Enumerable.Range(1, 5).Select(n => n + " min").ToArray(),
			new[] { "2 players", "3 players", "4 players" } };
		settings.menus = new SingleSettings.menuList[rows.Length];
		for (int r = 0; r < rows.Length; r++) {
			GameObject row = Obj("row" + r, panel);
			settings.menus[r].bar = row.AddComponent<Scrollbar>();
			// The number of scrollbar steps equals the number of buttons in the row, for example
			// 10 for lives.
			settings.menus[r].bar.numberOfSteps = rows[r].Length;
			settings.menus[r].buttons = rows[r].Select(text => Button(text, row, settings.select)).ToArray();
		}
		// The AI menu is the players row, index 3 of rows.
		settings.AIMenu = settings.menus[3].bar.gameObject;
		return panel;
	}

	/// <summary>
	/// Every part starts hidden. The three buttons are chained in the order quality, full screen,
	/// resolution.
	/// </summary>
	static GameObject Graphics(GameObject optionsCanvas) {
		GameObject window = Obj("graphicsWindow", optionsCanvas, false);
		Graphics_menu graphics = Add<Graphics_menu>(window);
		graphics.optionsMenu = optionsCanvas;
		graphics.graphicsButton = Button("qualityButton", window, graphics.setQuality);
		graphics.fullScreenButton = Button("fullScreenButton", window, graphics.setFullScreen);
		graphics.resolutionButton = Button("resolutionButton", window, graphics.setResolution);
		Chain(graphics.graphicsButton, graphics.fullScreenButton, graphics.resolutionButton);
		graphics.qualityLevel = Child<Slider>("qualityLevel", window, false);
		graphics.qualityLabel = Child<Text>("qualityLabel", window, false);
		graphics.resolutionLevel = Child<Slider>("resolutionLevel", window, false);
		graphics.resolutionLabel = Child<Text>("resolutionLabel", window, false);
		graphics.fullScreenMode = Child<Toggle>("fullScreenMode", window, false);
		return window;
	}

	/// <summary>
	/// The preview source is attached before Sound_menu on the same object. Both sliders start at
	/// 1.
	/// </summary>
	static GameObject Sound(GameObject optionsCanvas) {
		GameObject window = Obj("audioWindow", optionsCanvas, false);
		Source("preview", window);
		Sound_menu sound = Add<Sound_menu>(window);
		sound.optionsMenu = optionsCanvas;
		sound.bgButton = Button("bgButton", window, sound.bgAdjust);
		sound.sfxButton = Button("sfxButton", window, sound.sfxAdjust);
		Chain(sound.bgButton, sound.sfxButton);
		sound.volumeSetting = Child<Slider>("volumeSetting", window, false);
		sound.volumeSetting.value = 1;
		sound.sfxSetting = Child<Slider>("sfxSetting", window, false);
		sound.sfxSetting.value = 1;
		return window;
	}

	/// <summary>
	/// Three panel sets (regular, team, practice) of four slots; charType shows one.
	/// </summary>
	static void CharSelect() {
		// The three Panels calls fill the GameManager's Players, TeamPlayers and PracticePlayers
		// through out parameters.
		GameManager manager = Add<GameManager>(Obj("GameManager"));
		charType type = Add<charType>(Obj("charType"));
		// The hidden ready splash is a single object shared by all twelve characterSelect slots.
		GameObject splash = Obj("readySplash", null, false);
		Label("ready", splash, "Ready! Press Pause");
		type.regular = Panels("regular", splash, out manager.Players);
		type.team = Panels("team", splash, out manager.TeamPlayers);
		type.practice = Panels("practice", splash, out manager.PracticePlayers);
	}

	/// <summary>
	/// The canvas starts hidden. Each of its four panels holds a slot named P1 to P4 with a
	/// four-step scrollbar and a characterSelect, plus a closedPanel object beside the slot.
	/// </summary>
	static Canvas Panels(string name, GameObject splash, out GameObject[] slots) {
		GameObject canvas = Obj(name, null, false);
		slots = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			GameObject panel = Obj("panel" + (i + 1), canvas);
			panel.AddComponent<Image>();
			slots[i] = Obj("P" + (i + 1), panel);
			slots[i].AddComponent<Scrollbar>().numberOfSteps = 4;
			characterSelect select = Add<characterSelect>(slots[i]);
			// Slot numbers are strings from "1" to "4".
			select.player = (i + 1).ToString();
			select.readySplash = splash;
			select.closedPanel = Obj("closedPanel", panel);
		}
		return canvas.AddComponent<Canvas>();
	}

	static void LevelSelect() {
		GameObject root = Obj("LevelSelect");
		// The scrollbar has two steps, one for each stage button. The buttons load scenes 4 and 5,
		// the Factory_final and converyerBelt entries in buildList.
		ClickToLoadAsync loader = Add<ClickToLoadAsync>(root);
		loader.bar = Child<Scrollbar>("bar", root);
		loader.bar.numberOfSteps = 2;
		loader.scrollLevel = Obj("scrollLevel", root);
		loader.stage1 = Button("Factory", loader.scrollLevel, () => loader.ClickAsynce(4));
		loader.stage2 = Button("Conveyor belt", loader.scrollLevel, () => loader.ClickAsynce(5));
		loader.loadingImage = Obj("loadingImage", root, false);
		loader.loadingText = Label("loadingText", loader.loadingImage, "Loading...").gameObject;
		// Inside the hidden loading image, the loading text starts shown and the loaded text
		// starts hidden.
		loader.loadedText = Label("loadedText", loader.loadingImage, "Loaded! Press Jump", false).gameObject;
		loader.loadingCog = Obj("loadingCog", root, false);
		loadTips tips = Add<loadTips>(loader.loadingImage);
		tips.toLoad = Child<Image>("tip", loader.loadingImage);
		// The eight empty tip slots are filled by Fill with placeholder sprites named tipImages0
		// to tipImages7.
		tips.tipImages = new Sprite[8];
		tips.tipTime = 2;
		Add<levelSelect>(Obj("levelSelect")).sceneToLoad = 0;
	}

	/// <summary>
	/// A stage (or Practice): spawn points, HUD layouts, the pause menu with its command list,
	/// a Damage object, and the stage's clock, hill, furnace and pipes or training panel.
	/// </summary>
	static void Stage(bool practice, bool conveyor) {
		// The same builder serves scenes 4, 5 and 6; the flags choose which extras are added.
		pauseScreen pause = Add<pauseScreen>(Obj("PauseMenu"));
		GameManager manager = Add<GameManager>(Obj("GameManager"));
		manager.spawnPoints = Enumerable.Range(0, 4).Select(i => Obj("spawn" + (i + 1))).ToArray();
		for (int i = 0; i < 4; i++) {
			// The spawn points sit at x = -6, -2, 2 and 6 (i * 4 - 6 for i from 0 to 3), all at y
			// 2.
			manager.spawnPoints[i].transform.position = new Vector3(i * 4 - 6, 2, 0);
		}
		// The HUD canvases get 2, 3, 4 and 4 slot images. GameController.spawnPlayers activates
		// one of them and collects its holder's children.
		manager.canvas2P = Hud("canvas2P", 2, out manager.hudPos2);
		manager.canvas3P = Hud("canvas3P", 3, out manager.hudPos3);
		manager.canvas4P = Hud("canvas4P", 4, out manager.hudPos4);
		manager.canvasTeam = Hud("canvasTeam", 4, out manager.teamPos);
		// The three empty slots become placeholders afterSuper0 to afterSuper2, which spawnPlayers
		// copies into GameController.
		manager.afterSuper = new GameObject[3];

		GameObject pauseCanvas = Obj("pauseCanvas", null, false);
		GameObject listCanvas = Obj("commandListCanvas", null, false);
		// The chained assignment makes GameManager and pauseScreen refer to the same canvas.
		manager.pauseScreen = pause.pauseSplash = pauseCanvas.AddComponent<Canvas>();
		manager.commandListSpash = pause.commandListSplash = listCanvas.AddComponent<Canvas>();
		LoadOnClick quit = Add<LoadOnClick>(pauseCanvas);
		manager.contButton = Button("Continue", pauseCanvas, manager.resume);
		// Opening the command list hides the pause canvas, shows the list canvas and selects the
		// first character's button, which is at index 1.
		manager.commandList = pause.commandList = Button("Command list", pauseCanvas, () => {
			pauseCanvas.SetActive(false);
			listCanvas.SetActive(true);
			pause.characterButton[1].Select();
		});
		manager.quitButton = Button("Quit", pauseCanvas, () => quit.LoadScene(1));
		Chain(manager.contButton, manager.commandList, manager.quitButton);
		pause.buttons = Obj("buttons", listCanvas);
		// Index 0 of both arrays is not set by the loop below, so Fill gives it a placeholder:
		// characterButton0 and charCommands0.
		pause.characterButton = new Button[5];
		pause.charCommands = new GameObject[5];
		for (int i = 1; i <= 4; i++) {
			// Copying the loop variable gives each listener its own value from 1 to 4, instead of
			// a shared i that has finished at 5.
			int character = i;
			pause.characterButton[i] = Button(characters[i - 1], pause.buttons, () => pause.loadMoveList(character));
			pause.charCommands[i] = Label(characters[i - 1] + " moves", listCanvas, characters[i - 1] + " move list", false).gameObject;
		}
		// Skipping index 0 leaves its placeholder out of the navigation chain.
		Chain(pause.characterButton.Skip(1).ToArray());

		GameObject spikes = Obj("Spikes");
		spikes.AddComponent<Collider2D>();
		Add<Damage>(spikes).damage = 25;
		// Practice stops after its training panel, so it has no timer, hill, furnace, scrap or
		// exit zone.
		if (practice) {
			GameObject training = Obj("trainingCanvas");
			manager.trainingCanvas = training.AddComponent<Canvas>();
			trainingOptions options = Add<trainingOptions>(training);
			options.ScrapL1 = Label("ScrapL1", training, "");
			options.ScrapL2 = Label("ScrapL2", training, "");
			options.Damage = Label("Damage", training, "");
			return;
		}
		GameObject clock = Obj("Timer");
		Source("alarm", clock);
		Timer timer = Add<Timer>(clock);
		// The three light slots are filled by Fill with placeholders.
		timer.lights = new Light[3];
		timer.lightColour = Color.red;
		timer.gameOver = Label("gameOver", clock, "GAME OVER");

		GameObject hill = Obj("Hill");
		for (int i = 1; i <= 3; i++) {
			// The platforms start hidden as children of the hill, which is what Describe checks to
			// label them.
			Obj("platform" + i, hill, false).AddComponent<Collider2D>();
		}
		Add<KingOfTheHill>(hill).numPlatforms = 3;
		// The conveyor stage gets a furnace with pipes at x -4 and 4, and 30 loose scrap objects
		// with 2D colliders.
		if (conveyor) {
			steamHazard furnace = Add<steamHazard>(Obj("Furnace"));
			furnace.gameObject.AddComponent<Collider2D>();
			furnace.pipe1 = Pipe("pipe1", -4);
			furnace.pipe2 = Pipe("pipe2", 4);
			for (int i = 0; i < 30; i++) {
				Obj("Scrap").AddComponent<Collider2D>();
			}
		} else {
			// The exit zone has a 3D Collider, so Host.Deliver sends trigger messages without the
			// 2D suffix to whatever touches it.
			Add<DestroyOnExit>(Obj("ExitZone")).gameObject.AddComponent<Collider>();
		}
	}

	static Canvas Hud(string name, int count, out GameObject holder) {
		GameObject canvas = Obj(name, null, false);
		// The holder's children hud1 to hudN are the HUD slots in order.
		holder = Obj(name + "Pos", canvas);
		for (int i = 1; i <= count; i++) {
			Obj("hud" + i, holder).AddComponent<Image>();
		}
		return canvas.AddComponent<Canvas>();
	}

	static GameObject Pipe(string name, float x) {
		GameObject pipe = Obj(name);
		pipe.transform.position = new Vector3(x, 0, 0);
		pipe.AddComponent<Collider2D>();
		EnvironmentDamage steam = Add<EnvironmentDamage>(pipe);
		// The steam child with its Animator is what EnvironmentDamage.steam_Damage refers to.
		steam.steam_Damage = Obj("steam", pipe);
		steam.steam_Damage.AddComponent<Animator>();
		return pipe;
	}

	static void ScoreScreen() {
		GameObject root = Obj("Results");
		scoringScript score = Add<scoringScript>(root);
		// Both results canvases start hidden.
		score.resultsCanvas = new[] { Obj("ffaCanvas", root, false), Obj("teamCanvas", root, false) };
		Array.ForEach(score.resultsCanvas, canvas => canvas.AddComponent<Canvas>());
		// Every slot of these arrays, 4 per player and 2 per team, starts empty and becomes a
		// named placeholder through Fill.
		score.playerPic = new Image[4];
		score.playerPlaceImage = new Image[4];
		score.playerNumText = new Text[4];
		score.playerKillCount = new Text[4];
		score.playerDeathCount = new Text[4];
		score.playerScore = new Text[4];
		score.playerPlace = new Text[4];
		score.playerColor = new[] { Color.red, Color.blue, Color.green, Color.yellow };
		score.positionBG = new Sprite[4];
		score.teamScore = new Text[2];
		score.teamPlace = new Text[2];
		score.teamPlaceImage = new Image[2];
		score.teamPositionBG = new Sprite[2];
	}

	static void Credits() {
		Credits credits = Add<Credits>(Obj("Credits"));
		// "menu" names scene 1 in buildList.
		credits.level = "menu";
		credits.textObj = Label("creditsText", credits.gameObject, "Thanks for playing").gameObject;
	}
}
