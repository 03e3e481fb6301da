using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of JOBS.md, run as a player runs it from the example.
/// </summary>
public class JobTests {
	[Fact]
	public void TitleScreen() {
		Scenes.Start();
		Play.Do("press Jump_P2");
		// Application loads take effect at the end of a frame, so the name reads "menu" only once
		// the frame of the press has ended.
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuWheel() {
		Play.Menu();
		Main_menu wheel = Play.Get<Main_menu>("MainMenuCanvas");
		Play.Stick("Horizontal_P1", 1);
		// Selectable.Select writes Host.selected, so this is the name of the control the wheel
		// chose; one push right from the start reaches quitButton.
		Assert.Equal("quitButton", Host.selected.name);
		Assert.False(wheel.right.enabled);
		// Color is a struct with no Equals override, so Assert.Equal compares its four floats;
		// Color.clear is (0, 0, 0, 0).
		Assert.Equal(Color.clear, wheel.Play.color);
		// Input keeps an axis at the value it was held at, so the stick stays at -1 through the
		// wait until the later "hold Horizontal_P1 0".
		Play.Do("hold Horizontal_P1 -1", "wait 0.05");
		Assert.True(wheel.spinCog);
		Play.Do("submit", "hold Horizontal_P1 0", "wait 0.3");
		// Host.quit is set only by Application.Quit, so submitting while the wheel turns must not
		// have reached it.
		Assert.False(Host.quit);
		Assert.Equal(Color.white, wheel.Play.color);
		Assert.Equal(Color.clear, wheel.Quit.color);
		Play.Do("submit");
		Assert.True(Play.Active("GameModeCanvas"));
		// Input.GetKey lowercases the name, so KeyCode.Escape matches the "escape" key fed here.
		Play.Do("key escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void GameModeWheel() {
		Play.Menu();
		Host.Submit();
		Assert.Equal("vsButton", Host.selected.name);
		Play.Stick("Horizontal_P1", -1);
		Assert.Equal("Practice combos", Play.Get<Game_mode>("GameModeCanvas").modeDescription.text);
		Play.Do("submit");
		Assert.Equal("Practice", Play.Controller.Mode);
		Assert.Equal(2, Play.Controller.numPlayers);
		Assert.Equal(-1, Play.Controller.numLives);
		Assert.Equal("CharSelect_menu", Application.loadedLevelName);
	}

	[Fact]
	public void MatchSettings() {
		Play.Settings(false, 0, 2, 1, 1);
		Assert.Equal("CharSelect_menu", Application.loadedLevelName);
		Assert.Equal(3, Play.Controller.numLives);
		Assert.Equal(2, Play.Controller.timeMinutes);
		Assert.Equal(3, Play.Controller.numPlayers);
		Assert.True(Play.Controller.bots);
		Assert.False(Play.Controller.teams);
	}

	[Fact]
	public void OptionsMenu() {
		Play.Options();
		Options options = Play.Get<Options>("OptionsMenuCanvas");
		Play.Stick("Horizontal_P1", -1);
		Play.Do("submit");
		Assert.True(Play.Active("controlsWindow"));
		Assert.False(options.enabled);
		Play.Do("press B_P1");
		Assert.False(Play.Active("controlsWindow"));
		Assert.True(options.enabled);
		// The arrow is still shown two steps right and hidden one step later, at the entry whose
		// submit loads Credits.
		Play.Stick("Horizontal_P1", 1, 2);
		Assert.True(options.right.enabled);
		Play.Stick("Horizontal_P1", 1);
		Assert.False(options.right.enabled);
		Play.Do("submit");
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void GraphicsSettings() {
		Play.Options();
		Play.Do("submit", "submit", "slide 3", "wait 0.1");
		Graphics_menu graphics = Play.Get<Graphics_menu>("graphicsWindow");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal("Good", graphics.qualityLabel.text);
		// The 1.1 s wait comes after B, and only then is the slider's object expected to be
		// inactive.
		Play.Do("press B_P1", "wait 1.1");
		Assert.False(graphics.qualityLevel.gameObject.activeSelf);
		Play.Stick("Vertical_P1", -1);
		Play.Do("submit", "submit");
		Assert.True(Screen.fullScreen);
		Play.Do("press B_P1", "wait 1.1");
		Play.Stick("Vertical_P1", -1);
		Play.Do("submit", "slide 0", "wait 0.1");
		// Screen.width starts at 1920 and changes only through Screen.SetResolution, so 1280 shows
		// the setting was applied.
		Assert.Equal(1280, Screen.width);
		Assert.Equal("1280x720", graphics.resolutionLabel.text);
		Play.Do("press B_P1", "wait 1.1");
		Assert.True(Play.Active("graphicsWindow"));
		Play.Do("press B_P1");
		Assert.False(Play.Active("graphicsWindow"));
		Assert.True(Play.Get<Options>("OptionsMenuCanvas").enabled);
	}

	[Fact]
	public void SoundSettings() {
		Play.Options();
		Play.Stick("Horizontal_P1", 1);
		Play.Do("submit", "submit", "slide 0.4", "wait 0.1");
		// AudioListener.volume starts at 1, so 0.4 can only come from the slider.
		Assert.Equal(0.4f, AudioListener.volume);
		AudioSource preview = Play.Get<AudioSource>("audioWindow");
		// Clips have no length here, so playing keeps the last clip given to Play or PlayOneShot
		// until Stop or another play.
		Assert.Equal("bgMusic", preview.playing.name);
		Play.Do("press B_P1", "wait 1.1");
		Play.Stick("Vertical_P1", -1);
		Play.Do("submit", "press B_P1", "wait 1.1", "submit");
		Assert.Equal("sfxAudio", preview.playing.name);
		Play.Do("press B_P1", "wait 1.1", "press B_P1");
		Assert.False(Play.Active("audioWindow"));
	}

	[Fact]
	public void Credits() {
		Play.Options();
		Play.Stick("Horizontal_P1", 1, 2);
		Play.Do("submit", "wait 1");
		// Timing: 1 s in, still Credits at 40 s, back to menu by 41 s.
		Assert.True(Host.Find("creditsText").transform.position.y > 40);
		Play.Do("wait 39");
		Assert.Equal("Credits", Application.loadedLevelName);
		Play.Do("wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void CharacterSelect() {
		Play.Settings(false);
		Assert.True(Play.Active("regular"));
		Assert.False(Play.Active("team"));
		Play.Do("press Pause_P1");
		Assert.False(Play.Active("closedPanel"));
		Play.Stick("Vertical_P1", 1);
		Play.Do("press Jump_P1", "wait 0.1");
		// Color.red is (1, 0, 0, 1), compared field by field.
		Assert.Equal(Color.red, Play.Get<Image>("panel1").color);
		Assert.Equal(3, Play.Get<characterSelect>("P1").selectedChar);
		Assert.True(Play.Active("readySplash"));
		Play.Do("press B_P1", "wait 0.1");
		Assert.False(Play.Active("readySplash"));
		Assert.Equal(Color.white, Play.Get<Image>("panel1").color);
		Play.Do("press Jump_P1", "press Pause_P1");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal("Heavy", Play.Controller.GetComponent<GameSetup>().Chars[0].pic);
	}

	[Fact]
	public void LevelSelectAndLoading() {
		Play.Settings(false);
		Play.Join(1);
		// GUI.Label adds each text to Host.labels, so this only checks that the label was drawn at
		// some point.
		Assert.Contains("Current Scene: 4", Host.labels);
		Play.Stick("Horizontal_P1", 1);
		Assert.Equal("Conveyor belt", Host.selected.name);
		// A long push steps once, on release.
		Play.Do("hold Horizontal_P1 1", "wait 0.3", "hold Horizontal_P1 0", "wait 0.3");
		Assert.Equal("Factory", Host.selected.name);
		Play.Stick("Horizontal_P1", 1);
		Play.Do("submit", "wait 0.5", "press Jump_P1");
		Assert.True(Play.Active("loadingCog"));
		Assert.False(Play.Active("loadedText"));
		Play.Do("wait 3");
		// The scene name stays LevelSelect after the loaded text shows, so activation waits for
		// the Jump press below.
		Assert.True(Play.Active("loadedText"));
		Assert.StartsWith("tipImages", Play.Get<Image>("tip").sprite.name);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Play.Do("press Jump_P1");
		Assert.Equal("converyerBelt", Application.loadedLevelName);
	}

	[Fact]
	public void MatchStart() {
		Play.Match(false, 4, 0, 0, 0, 1);
		// FindGameObjectsWithTag keeps the order of Host.objects and skips inactive objects, so
		// the order asserted is creation order.
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		Assert.Equal(new[] { "P1", "P2", "P3" }, players.Select(p => p.name));
		Assert.Equal(new[] { 0, 1, 2 }, players.Select(p => p.GetComponent<PlayController>().playerInt));
		Assert.Equal(new[] { 0, 1, 0 }, players.Select(p => p.GetComponent<PlayController>().team));
		// Transform.position adds each parent's position to localPosition, so the x values are
		// compared in world space.
		Assert.Equal(Host.Find("spawn3").transform.position.x, players[2].transform.position.x);
		Assert.Equal(3, Play.Controller.PlayersAlive);
		Assert.True(Play.Active("canvas3P"));
		Assert.Equal(3, Play.Controller.hudHolder.Length);
	}

	[Fact]
	public void MatchClockAndEnd() {
		Play.Match(false, 4);
		Timer timer = Play.Get<Timer>("Timer");
		Assert.Equal("3", timer.startCountdown.text);
		// Times add up: countdown ends by 3.1 s, nearlyOver is off at 51.1 s and on at 53.1 s,
		// gameOver by 62.6 s, ScoreScreen by 64.6 s.
		Play.Do("wait 3.1");
		Assert.True(timer.timerText.enabled);
		Assert.False(timer.startCountdown.enabled);
		Play.Do("wait 48");
		Assert.False(timer.nearlyOver.enabled);
		Play.Do("wait 2");
		Assert.True(timer.nearlyOver.enabled);
		Assert.Equal("alarm", Play.Get<AudioSource>("Timer").playing.name);
		Assert.Equal(Color.red, timer.lights[0].color);
		Assert.Equal(Color.white, timer.lights[2].color);
		Play.Do("wait 9.5");
		Assert.True(timer.gameOver.enabled);
		// A source stops only through Stop, so isPlaying false shows the alarm was stopped.
		Assert.False(Play.Get<AudioSource>("Timer").isPlaying);
		Play.Do("wait 2");
		Assert.Equal("ScoreScreen", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DamageKnockOutsAndLives() {
		Play.Match(false, 4, 0, 0, 0, 1);
		Play.Hits("P1", 3);
		// Three hits leave 25, which fits 25 per hit from 100, as the Damage text in
		// PracticeAndPause shows for one hit.
		Assert.Equal(25, Play.Get<PlayController>("P1").health);
		Play.Hits("P1", 1);
		Assert.Null(Host.Find("P1"));
		Assert.Equal(1, Play.Controller.deaths[0]);
		Assert.Equal(2, Play.Controller.PlayersAlive);
		Play.Hits("P2", 4);
		Play.Do("wait 2.1");
		Assert.Equal("ScoreScreen", Application.loadedLevelName);
		// deaths is indexed by player: P1 and P2 each lost once.
		Assert.Equal(new[] { 1, 1, 0, 0 }, Play.Controller.deaths);
	}

	[Fact]
	public void KingOfTheHill() {
		Play.Match(true, 4);
		Assert.True(Play.Controller.king);
		Play.Do("wait 3.1");
		string[] shown = new[] { "platform1", "platform2", "platform3" }.Where(Play.Active).ToArray();
		// Exactly one of the three platforms must be active after the countdown.
		Assert.Single(shown);
		Play.Do("touch P1 " + shown[0]);
		Assert.True(Play.Get<PlayController>("P1").KOH.activeSelf);
		Play.Do("wait 3");
		// Only P1 is on the platform for about 3 s, so its points fall between 2 and 4 and P2 has
		// none.
		Assert.InRange(Play.Controller.kingPoints[0], 2, 4);
		Assert.Equal(0, Play.Controller.kingPoints[1]);
		Play.Do("wait 30");
		Assert.False(Play.Active(shown[0]));
		Assert.False(Play.Get<PlayController>("P1").KOH.activeSelf);
	}

	[Fact]
	public void SteamHazard() {
		Play.Match(false, 5);
		Play.Do("touch P1 pipe1");
		// Twenty-nine touches must leave P1 unharmed even after the wait; the thirtieth spawns the
		// scrap.
		for (int i = 0; i < 29; i++) {
			Play.Do("touch Scrap Furnace");
		}
		Play.Do("wait 0.5");
		Assert.Equal(100, Play.Get<PlayController>("P1").health);
		Play.Do("touch Scrap Furnace");
		// Instantiate names a root clone original.name + "(Clone)", which is how the 30 spawned
		// pieces are found, 15 on each side.
		GameObject[] scrap = Host.Objects().Where(go => go.name == "Scrap(Clone)").ToArray();
		Assert.Equal(15, scrap.Count(go => go.transform.position.x < 0));
		Assert.Equal(15, scrap.Count(go => go.transform.position.x > 0));
		Play.Do("wait 1.5");
		// Health goes from 100 to 85 within 1.5 s of the thirtieth touch.
		Assert.Equal(85, Play.Get<PlayController>("P1").health);
		Assert.Equal("damage", Play.Get<Animator>("steam").lastTrigger);
	}

	[Fact]
	public void PlayerEffects() {
		Play.Match(false, 4, 2);
		// Each Renderer has its own Material, and Instantiate copies Material fields, so every
		// glow holds its own colour.
		Renderer[] glows = Host.Objects().Where(go => go.GetComponent<GlowColour>() != null).Select(go => go.GetComponent<Renderer>()).ToArray();
		Assert.Equal(Color.red, glows[0].material.GetColor("_Color"));
		// Lerp at 0.5 between blue and white gives (0.5, 0.5, 1, 1).
		Assert.Equal(Color.Lerp(Color.blue, Color.white, 0.5f), glows[3].material.GetColor("_Color"));
		Play.Get<PlayController>("P1").Leveling = true;
		Play.Do("wait 0.1");
		Assert.NotEqual(0, glows[0].material.GetFloat("_Leveling"));
		Assert.Equal(0, glows[1].material.GetFloat("_Leveling"));
		float[] seeds = Host.Objects().Where(go => go.name == "Bolt").Select(go => go.GetComponent<Renderer>().material.GetFloat("_StartSeed")).ToArray();
		Assert.All(seeds, seed => Assert.InRange(seed, 0, 500));
		// Four bolts must each get a different seed inside 0 to 500.
		Assert.Equal(4, seeds.Distinct().Count());
		Transform sparks = Host.Find("Sparks").transform;
		Assert.Equal(-0.5f, sparks.localScale.x);
		Assert.NotEqual(0, sparks.localPosition.x);
		Assert.InRange(sparks.localPosition.y, -0.5f, 0.5f);
		Play.Do("touch Sparks ExitZone", "leave Sparks ExitZone");
		Assert.Null(sparks.GetComponent<Collider>());
	}

	[Fact]
	public void PracticeAndPause() {
		Play.Mode(0);
		Assert.True(Play.Active("practice"));
		Play.Join(1);
		Assert.Equal("Practice", Application.loadedLevelName);
		trainingOptions panel = Play.Get<trainingOptions>("trainingCanvas");
		Assert.Equal("10", panel.ScrapL1.text);
		Play.Hits("P1", 1);
		Assert.Equal("25", panel.Damage.text);
		Play.Do("press Pause_P1");
		Assert.True(Play.Active("pauseCanvas"));
		Assert.Equal("Continue", Host.selected.name);
		// Time.time is checked to stay the same across the pause menu steps and to advance after
		// unpausing and waiting 0.1 s.
		float time = Time.time;
		Play.Stick("Vertical_P1", -1);
		Play.Do("submit", "submit");
		Assert.True(Play.Active("Brawler moves"));
		Play.Do("press B_P1");
		Assert.False(Play.Active("Brawler moves"));
		Play.Do("press B_P1");
		Assert.True(Play.Active("pauseCanvas"));
		Assert.Equal(time, Time.time);
		Play.Do("press Pause_P1", "wait 0.1");
		Assert.False(Play.Active("pauseCanvas"));
		Assert.True(Time.time > time);
	}

	[Fact]
	public void ScoreScreen() {
		Play.Match(false, 4, 0);
		// KO is set directly so player 2 has one KO before P1 is knocked out.
		Play.Controller.KO[1] = 1;
		Play.Hits("P1", 4);
		// Events are cleared here so the count below covers only the score screen.
		UnityAnalytics.events.Clear();
		Play.Do("wait 2.1");
		Assert.Equal("ScoreScreen", Application.loadedLevelName);
		scoringScript score = Play.Get<scoringScript>("Results");
		Assert.True(score.resultsCanvas[0].activeSelf);
		Assert.Equal(new[] { "2nd", "1st" }, score.playerPlace.Take(2).Select(t => t.text));
		Assert.Equal(new[] { "0", "500" }, score.playerScore.Take(2).Select(t => t.text));
		Assert.StartsWith("Character/", score.playerPic[0].sprite.name);
		Assert.Equal(2, UnityAnalytics.events.Count);
		// CustomEvent joins its data as "Key=Value" pairs separated by ", ", which is the form
		// matched here.
		Assert.Contains("Rank=1st, Score=500, KOs=1, Deaths=0", UnityAnalytics.events[1]);
		Play.Do("press Jump_P3");
		Assert.Equal("CharSelect_menu", Application.loadedLevelName);
		// Returning to character select must reset P1's deaths from 1 to 0.
		Assert.Equal(0, Play.Controller.deaths[0]);
	}

	[Fact]
	public void MusicAndSound() {
		Scenes.Start();
		AudioManager manager = AudioManager.instance;
		Play.Do("submit");
		Assert.Equal("select", manager.efxSource.playing.name);
		Assert.Equal(new[] { "menu", "select" }, Play.Playing());
		Play.Match(false, 4);
		// Assert.Same compares references, so the match scene must hold the very manager created
		// on the title screen.
		Assert.Same(AudioManager.instance, Play.Get<AudioManager>("AudioManager"));
		Assert.NotNull(Host.Find("EventSystem"));
		Assert.Equal(new[] { "factory" }, Play.Playing());
		AudioClip super = new AudioClip { name = "super" };
		AudioManager.instance.PlaySuperSound(super);
		Assert.Same(super, AudioManager.instance.efxSource.playing);
		AudioManager.instance.RandomizeSfx(super, super);
		// RandomizeSfx must leave a pitch within 0.95 to 1.05 and not exactly 1.
		Assert.InRange(AudioManager.instance.efxSource.pitch, 0.95f, 1.05f);
		Assert.NotEqual(1, AudioManager.instance.efxSource.pitch);
		Play.Hits("P1", 4);
		Play.Do("wait 2.1");
		Assert.Equal(new[] { "menu", "super" }, Play.Playing());
	}
}
