/*
 * Runs the game without a screen, driven by typed commands. Main has Scenes build the build list
 * and load scene 0, prints that scene, then passes each console line to Run until input ends, a
 * command returns false or Host.quit is set. Run turns a command into one input call on Host and
 * usually steps one frame through Frame. Frame reports the scene each time Host.level changes,
 * using shownLevel as the state it shares with Loaded. Show and Describe print a text snapshot of
 * the match and of what the active objects display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for this game. It loads the scenes of Scenes.cs, runs the
/// frame loop at 60 frames a second and reads typed commands, one a line. Every command but
/// hold, wait, show and quit runs one frame after it.
/// </summary>
public static class Program {
	/// <summary>
	/// Level last printed by Loaded. It starts at -1 so the first loaded scene always differs from
	/// it.
	/// </summary>
	static int shownLevel = -1;

	public static void Main() {
		Scenes.Start();
		Loaded();
		string line;
		// Host.quit is tested before reading, so no further line is consumed once the game has
		// quit. A null from ReadLine (end of input) also ends the loop.
		while (!Host.quit && (line = Console.ReadLine()) != null && Run(line)) {
		}
	}

	/// <summary>
	/// Runs one command (a # starts a comment); false once the game or the command quits.
	/// </summary>
	public static bool Run(string line) {
		// Text after the first # is dropped, then the rest is split into at most two parts: the
		// command word and everything after it. For example "hold Horizontal_P1 0.5 # tilt"
		// becomes ["hold", "Horizontal_P1 0.5"]. A blank or comment-only line gives no words and
		// falls to the "" case, which steps no frame.
		string[] words = line.Split('#')[0].Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words.Length == 0 ? "" : words[0]) {
		case "": return true;
		case "press": Host.Press(argument); break;
		case "key": Host.Key(argument); break;
		case "submit": Host.Submit(); break;
		case "slide": Host.Slide(Number(argument)); break;
		case "click": Host.Click(argument); break;
		// These three take two object names separated by a space and deliver the pair through
		// Pair.
		case "touch": Pair(argument, Host.Touch); break;
		case "leave": Pair(argument, Host.Leave); break;
		case "hit": Pair(argument, Host.Hit); break;
		// The axis value stays in Input.axes until set again. Returning without a frame lets
		// several axes be set before the next frame-stepping command.
		case "hold":
			string[] axis = argument.Split(' ');
			Host.Hold(axis[0], Number(axis[1]));
			return true;
		case "wait":
			// Seconds become whole 60 Hz frames, with at least one. For example "wait 0.5" gives
			// 30 frames, and "wait 0.001" rounds 0.06 to 0 and is raised to 1. The loop stops
			// early if the game quits mid-wait.
			int frames = Math.Max(1, (int)Math.Round(Number(argument) * 60));
			for (int i = 0; i < frames && !Host.quit; i++) {
				Frame();
			}
			return !Host.quit;
		case "show": Show(); return true;
		case "quit": return false;
		default:
			Console.WriteLine("unknown command: " + line);
			return true;
		}
		Frame();
		return !Host.quit;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
	/// </summary>
	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Each name is looked up with Host.Find, which matches the exact name first, then a name
	/// followed by "(". The pair is delivered only when there are exactly two names and both are
	/// found.
	/// </summary>
	static void Pair(string names, Action<GameObject, GameObject> deliver) {
		GameObject[] pair = names.Split(' ').Select(Host.Find).ToArray();
		if (pair.Length == 2 && pair.All(go => go != null)) {
			deliver(pair[0], pair[1]);
		} else {
			Console.WriteLine("no such objects: " + names);
		}
	}

	/// <summary>
	/// A scene load requested during the step happens at the end of Host.Step, so comparing levels
	/// right after it catches the change within the same frame.
	/// </summary>
	static void Frame() {
		Host.Step();
		if (Host.level != shownLevel) {
			Loaded();
		}
		if (Host.quit) {
			Console.WriteLine("-- the game quit");
		}
	}

	static void Loaded() {
		shownLevel = Host.level;
		Console.WriteLine("-- scene " + Host.level + " " + Application.loadedLevelName);
	}

	/// <summary>
	/// The screen as text: the scene, the selection, and what the active objects show.
	/// </summary>
	static void Show() {
		Console.WriteLine("scene " + Host.level + " " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00") + ", selected " + (Host.selected == null ? "nothing" : Host.selected.name));
		Console.WriteLine("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full" : "") + ", quality " + QualitySettings.GetQualityLevel() + ", volume " + AudioListener.volume + ", time scale " + Time.timeScale);
		GameController match = GameController.controller;
		// The Scrap prefab is taken out of Host's object list by Host.Prefab, so this count covers
		// only scrap pieces present in the scene.
		Console.WriteLine("match: mode " + match.Mode + ", players " + match.numPlayers + ", lives " + match.numLives + ", minutes " + match.timeMinutes + (match.teams ? ", teams" : "") + (match.bots ? ", bots" : "") + ", alive " + match.PlayersAlive + ", deaths " + string.Join(" ", match.deaths) + ", king points " + string.Join(" ", match.kingPoints) + ", scrap " + Host.Objects().Count(go => go.name.StartsWith("Scrap")));
		foreach (GameObject go in Host.Objects().Where(go => go.activeInHierarchy)) {
			foreach (string shown in Describe(go)) {
				Console.WriteLine("  " + go.name + ": " + shown);
			}
		}
		foreach (string label in Host.labels) {
			Console.WriteLine("  gui: " + label);
		}
	}

	/// <summary>
	/// Yields one line for each recognised part of the object, in this fixed order. An object with
	/// none yields nothing and is left out of Show's listing.
	/// </summary>
	static IEnumerable<string> Describe(GameObject go) {
		if (go.GetComponent<Canvas>() != null) {
			yield return "canvas";
		}
		Text text = go.GetComponent<Text>();
		if (text != null && text.enabled && text.text != "") {
			// White text colour and a y position of exactly 0 are left out, so only departures
			// from those defaults are printed.
			yield return "\"" + text.text + "\"" + (!text.color.Equals(Color.white) ? " " + text.color : "") + (go.transform.position.y != 0 ? " at y " + go.transform.position.y.ToString("0") : "");
		}
		Image image = go.GetComponent<Image>();
		if (image != null && image.enabled) {
			yield return "image" + (image.sprite == null ? "" : " " + image.sprite.name) + (!image.color.Equals(Color.white) ? " " + image.color : "");
		}
		Scrollbar bar = go.GetComponent<Scrollbar>();
		if (bar != null) {
			yield return "bar " + bar.value.ToString("0.00");
		}
		Slider slider = go.GetComponent<Slider>();
		if (slider != null) {
			yield return "slider " + slider.value;
		}
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null) {
			yield return "toggle " + (toggle.isOn ? "on" : "off");
		}
		Light light = go.GetComponent<Light>();
		if (light != null && !light.color.Equals(Color.white)) {
			yield return "light " + light.color + " x" + light.intensity;
		}
		AudioSource source = go.GetComponent<AudioSource>();
		if (source != null && source.isPlaying) {
			yield return "playing " + source.playing;
		}
		// Scenes makes the hill's platforms children of the object carrying KingOfTheHill, which
		// is how they are recognised here.
		if (go.transform.parent != null && go.transform.parent.GetComponent<KingOfTheHill>() != null) {
			yield return "hill platform";
		}
		PlayController player = go.GetComponent<PlayController>();
		if (player != null) {
			yield return "health " + player.health + " at " + go.transform.position + ", team " + player.team + (player.KOH.activeSelf ? ", on the hill" : "");
		}
		// Only a renderer on an object that also has GlowColour is read, which matches the Glow
		// child of each player prefab.
		Renderer glow = go.GetComponent<GlowColour>() != null ? go.GetComponent<Renderer>() : null;
		if (glow != null) {
			yield return "glow " + glow.material.GetColor("_Color") + ", leveling " + glow.material.GetFloat("_Leveling");
		}
	}
}
