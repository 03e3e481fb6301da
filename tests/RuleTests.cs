/*
 * Tests that drive the game through the Play helpers, typing commands and moving sticks as a
 * player would, then assert on scene names, active objects, GameController fields and the tracks
 * that are playing. Every test starts over from Scenes.Start, directly or through Play.Menu, but
 * all of them read and write the one static GameController. That shared state is why test
 * parallelization is off for the assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests {
	/// <summary>
	/// Overwrites the live controller's per-player tallies for three players, with player 1 ahead
	/// on every one. It then loads scene index 7 and waits one short step before the "Results"
	/// object's scoringScript is read.
	/// </summary>
	static scoringScript Results(bool king) {
		Scenes.Start();
		GameController controller = Play.Controller;
		controller.king = king;
		controller.numPlayers = 3;
		controller.KO = new[] { 2, 0, 0, 0 };
		controller.damageDealt = new[] { 40f, 0, 5, 0 };
		controller.deaths = new[] { 1, 0, 1, 0 };
		controller.kingPoints = new[] { 10, 0, 0, 0 };
		Application.LoadLevel(7);
		Play.Do("wait 0.05");
		return Play.Get<scoringScript>("Results");
	}

	[Fact]
	public void ScoreWeightsClampAndTies() {
		scoringScript king = Results(true);
		// The third player has 5 damage and one death but is expected to show 0, the same as the
		// idle second player. Places still run 1st, 2nd, 3rd rather than being shared.
		Assert.Equal(new[] { "1420", "0", "0" }, king.playerScore.Take(3).Select(t => t.text));
		Assert.Equal(new[] { "1st", "2nd", "3rd" }, king.playerPlace.Take(3).Select(t => t.text));
		scoringScript deathmatch = Results(false);
		// Only the king flag differs between the two calls, so the 170-point gap comes from that
		// flag alone.
		Assert.Equal(new[] { "1250", "0", "0" }, deathmatch.playerScore.Take(3).Select(t => t.text));
	}

	[Fact]
	public void MatchEndsWithTwoTeammatesLeftAndATieIsTeamOnesVictory() {
		// Two right steps on the mode row, which the next assert expects to show the team canvas.
		// One player joins, and stage 4 means zero stage steps.
		Play.Match(false, 4, 2);
		Assert.True(Play.Active("canvasTeam"));
		// Four spike hits each on P1 and P3 should leave two teammates. After 2.1 seconds the
		// score screen is expected to show team one's victory.
		Play.Hits("P1", 4);
		Play.Hits("P3", 4);
		Play.Do("wait 2.1");
		Assert.Equal("ScoreScreen", Application.loadedLevelName);
		scoringScript score = Play.Get<scoringScript>("Results");
		Assert.True(score.resultsCanvas[1].activeSelf);
		Assert.Equal("Victory!", score.teamPlace[0].text);
		Assert.Equal("Defeat.", score.teamPlace[1].text);
	}

	[Fact]
	public void ReadyRules() {
		// One right step on the mode row, which is expected to give no bots and a single player.
		Play.Settings(false, 1);
		Assert.False(Play.Controller.bots);
		Assert.Equal(1, Play.Controller.numPlayers);
		// With only P1 joined the ready splash stays hidden and Pause keeps character select. Once
		// P2 joins, the splash appears.
		Play.Do("press Pause_P1", "press Jump_P1", "wait 0.1");
		Assert.False(Play.Active("readySplash"));
		Play.Do("press Pause_P1");
		Assert.Equal("CharSelect_menu", Application.loadedLevelName);
		Play.Do("press Pause_P2", "press Jump_P2", "wait 0.1");
		Assert.True(Play.Active("readySplash"));
		Play.Do("press Pause_P2");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(2, Play.Controller.numPlayers);
		Play.Mode(0);
		Play.Do("press Pause_P1", "press Pause_P2", "press Jump_P1", "press Jump_P2", "wait 0.1", "press Pause_P1");
		Assert.Equal("Practice", Application.loadedLevelName);
		Assert.True(Play.Active("P2"));
	}

	[Fact]
	public void SettingsRowsAndLeaving() {
		// Two right steps on the fourth row (players) give 4, while the untouched lives row stays
		// at 1.
		Play.Settings(false, 0, 0, 0, 2);
		Assert.Equal(4, Play.Controller.numPlayers);
		Assert.Equal(1, Play.Controller.numLives);
		Play.Do("press B_P1");
		Assert.Equal("menu", Application.loadedLevelName);
		Play.Mode(1);
		// Here the rows are left with a bare submit rather than through Settings, after a left
		// step on the lives row.
		Play.Stick("Horizontal_P1", 1, 2);
		Assert.False(Play.Active("row3"));
		Play.Stick("Vertical_P1", -1);
		Play.Stick("Horizontal_P1", -1);
		Play.Do("submit");
		Assert.Equal(-1, Play.Controller.numLives);
		Assert.True(Play.Controller.teams);
		Assert.True(Play.Controller.bots);
		Assert.Equal(4, Play.Controller.numPlayers);
	}

	[Fact]
	public void KnockOutWithLivesLeftAndUnlimited() {
		Play.Match(false, 4, 0, 1);
		GameObject first = Host.Find("P1");
		// P1 is moved away first, so its return to spawn1 shows that a respawn happened.
		first.transform.position = new Vector3(9, 9, 0);
		Play.Hits("P1", 4);
		Assert.Equal(1, Play.Controller.deaths[0]);
		Assert.Equal(100, first.GetComponent<PlayController>().health);
		Assert.Equal(Host.Find("spawn1").transform.position, first.transform.position);
		Assert.Equal(2, Play.Controller.PlayersAlive);
		Play.Mode(0);
		Play.Join(1);
		// Twelve hits in Practice give three deaths, yet P1 is never removed.
		Play.Hits("P1", 12);
		Assert.Equal(3, Play.Controller.deaths[0]);
		Assert.NotNull(Host.Find("P1"));
	}

	[Fact]
	public void MusicTrackForEachScene() {
		Scenes.Start();
		Play.Do("wait 0.05");
		AudioManager audio = AudioManager.instance;
		// Scenes and tracks pair by index. Repeated tracks check that exactly one source plays
		// after each change.
		string[] scenes = { "Factory_final", "converyerBelt", "Practice", "Credits", "ScoreScreen", "Practice", "menu", "LevelSelect", "Factory_final", "CharSelect_menu" };
		string[] tracks = { "factory", "conveyer", "practice", "credits", "menu", "practice", "menu", "menu", "factory", "menu" };
		for (int i = 0; i < scenes.Length; i++) {
			audio.changeMusic(scenes[i]);
			Assert.Equal(new[] { tracks[i] }, Play.Playing());
		}
		Application.LoadLevel(4);
		Play.Do("wait 0.05");
		// With the menu track forced as current and stopped, playMusic is expected to choose the
		// loaded level's track.
		audio.currentMusic = audio.menuMusic;
		audio.menuMusic.Stop();
		audio.stopMusic();
		audio.playMusic();
		Assert.Equal(new[] { "factory" }, Play.Playing());
	}

	[Fact]
	public void ResolutionSteps() {
		Play.Options();
		Play.Do("submit");
		Play.Stick("Vertical_P1", -1, 2);
		Play.Do("submit");
		Graphics_menu graphics = Play.Get<Graphics_menu>("graphicsWindow");
		int[,] sizes = { { 1280, 720 }, { 1360, 768 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 }, { 2048, 1152 } };
		for (int step = 0; step < 6; step++) {
			// Each slider step must set both the screen size and the label.
			Play.Do("slide " + step);
			Assert.Equal((sizes[step, 0], sizes[step, 1]), (Screen.width, Screen.height));
			Assert.Equal(sizes[step, 0] + "x" + sizes[step, 1], graphics.resolutionLabel.text);
		}
	}

	[Fact]
	public void WheelsIgnoreInputWhileTheCogSpins() {
		Play.Menu();
		Play.Do("submit", "wait 0.1");
		// B and submit arrive while the cog is still turning, so the game mode canvas should stay
		// up.
		Play.Do("hold Horizontal_P1 -1", "wait 0.05", "press B_P1", "submit", "hold Horizontal_P1 0", "wait 0.3");
		Assert.True(Play.Active("GameModeCanvas"));
		Assert.Equal("menu", Application.loadedLevelName);
		Play.Do("press B_P1", "wait 0.1");
		Assert.True(Play.Active("MainMenuCanvas"));
		Play.Stick("Horizontal_P1", -1);
		Play.Do("submit", "wait 0.1");
		Play.Do("hold Horizontal_P1 1", "wait 0.05", "press B_P1", "submit", "hold Horizontal_P1 0", "wait 0.3");
		Assert.True(Play.Active("OptionsMenuCanvas"));
		Assert.False(Play.Active("graphicsWindow"));
	}

	[Fact]
	public void LevelSelectBackAndDebugButton() {
		Play.Settings(false);
		Play.Join(1);
		Play.Do("press B_P1");
		Assert.Equal("CharSelect_menu", Application.loadedLevelName);
		Play.Join(1);
		// The debug button returns to the main menu without duplicating the GameController.
		Play.Do("click Load Scene 1", "wait 0.1");
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Assert.Single(Host.Objects(), go => go.name == "GameController");
		Assert.Equal(new[] { "menu" }, Play.Playing());
	}
}
