using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as a player does at the example: its scenes and its typed commands.
/// </summary>
static class Play {
	public static GameController Controller {
		get { return GameController.controller; }
	}

	public static void Do(params string[] lines) {
		foreach (string line in lines) {
			Program.Run(line);
		}
	}

	public static T Get<T>(string name) where T : Component {
		return Host.Find(name).GetComponent<T>();
	}

	public static bool Active(string name) {
		return Host.Find(name) != null && Host.Find(name).activeInHierarchy;
	}

	/// <summary>
	/// One step of a stick: pushed for three frames, then released until the wheel has turned.
	/// </summary>
	public static void Stick(string axis, int value, int times = 1) {
		for (int i = 0; i < times; i++) {
			Do("hold " + axis + " " + value, "wait 0.05", "hold " + axis + " 0", "wait 0.3");
		}
	}

	public static void Menu() {
		Scenes.Start();
		Do("press Jump_P1", "wait 0.1");
	}

	public static void Options() {
		Menu();
		Stick("Horizontal_P1", -1);
		Do("submit", "wait 0.1");
	}

	/// <summary>
	/// The mode wheel's button: 0 Practice, 1 VS, 2 King.
	/// </summary>
	public static void Mode(int mode) {
		Menu();
		Do("submit", "wait 0.1");
		Stick("Horizontal_P1", mode - 1, mode == 1 ? 0 : 1);
		Do("submit", "wait 0.1");
	}

	/// <summary>
	/// Steps right on each settings row in turn (mode, lives, time, players), then confirms.
	/// </summary>
	public static void Settings(bool king, params int[] steps) {
		Mode(king ? 2 : 1);
		foreach (int step in steps) {
			Stick("Horizontal_P1", 1, step);
			Stick("Vertical_P1", -1);
		}
		Do("submit", "wait 0.1");
	}

	/// <summary>
	/// Slots 1 to n join and lock their first character; then Pause on the ready splash.
	/// </summary>
	public static void Join(int slots) {
		for (int i = 1; i <= slots; i++) {
			Do("press Pause_P" + i, "press Jump_P" + i);
		}
		Do("press Pause_P1", "wait 0.1");
	}

	/// <summary>
	/// A match on stage 4 or 5 with the given settings steps; one player picks.
	/// </summary>
	public static void Match(bool king, int stage, params int[] steps) {
		Settings(king, steps);
		Join(1);
		Stick("Horizontal_P1", 1, stage - 4);
		Do("submit", "wait 3.2", "press Jump_P1", "wait 0.1");
	}

	public static void Hits(string player, int count) {
		for (int i = 0; i < count; i++) {
			Do("hit " + player + " Spikes");
		}
	}

	public static string[] Playing() {
		return Host.Objects().Select(go => go.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying).Select(s => s.playing.name).ToArray();
	}
}
