using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent match settings and stats, on the object that also carries GameSetup. The first
/// instance is kept across scene loads and a later duplicate is destroyed. Stats hold one entry
/// per player slot.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController controller;

	public string Mode;
	public bool teams;
	public bool bots;
	public bool king;
	public int numPlayers;
	// -1 means unlimited lives.
	public int numLives;
	public int timeMinutes;

	public int[] KO;
	public float[] damageDealt;
	public int[] deaths;
	public int[] kingPoints;
	public int[] score;
	public int PlayersAlive;

	// Training panel values.
	public float damage;
	public int scrapCount;
	public int scrapCount2;

	public GameObject[] hudHolder;
	public GameObject[] afterSuper;
	public GameObject scrap;

	void Awake() {
		if (controller == null) {
			DontDestroyOnLoad(gameObject);
			controller = this;
			resetStats();
		} else if (controller != this) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Character select (index 2, as in GameSetup) clears the stats. A scene whose GameManager
	/// has spawn points is a stage, and the match's players are spawned there.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		GameManager manager = GameManager.manager;
		if (level == 2) {
			resetStats();
		} else if (manager != null && manager.spawnPoints.Length > 0) {
			spawnPlayers(manager);
		}
	}

	void resetStats() {
		KO = new int[4];
		damageDealt = new float[4];
		deaths = new int[4];
		kingPoints = new int[4];
		score = new int[4];
		king = false;
	}

	/// <summary>
	/// One player per slot below numPlayers from the picked character, at the slot's spawn point.
	/// A slot nobody picked for first takes a random character. Slots alternate teams 0 and 1.
	/// </summary>
	void spawnPlayers(GameManager manager) {
		GameSetup setup = GetComponent<GameSetup>();
		for (int i = 0; i < numPlayers; i++) {
			if (setup.Chars[i].prefab == null) {
				setup.Chars[i] = setup.list[Random.Range(0, setup.list.Length)];
			}
			GameObject player = (GameObject)Instantiate(setup.Chars[i].prefab, manager.spawnPoints[i].transform.position, Quaternion.identity);
			player.name = "P" + (i + 1);
			player.GetComponent<PlayController>().playerInt = i;
			player.GetComponent<PlayController>().team = i % 2;
		}
		PlayersAlive = numPlayers;
		afterSuper = manager.afterSuper;

		Canvas hud = manager.canvas4P;
		GameObject holder = manager.hudPos4;
		if (teams) {
			hud = manager.canvasTeam;
			holder = manager.teamPos;
		} else if (numPlayers == 2) {
			hud = manager.canvas2P;
			holder = manager.hudPos2;
		} else if (numPlayers == 3) {
			hud = manager.canvas3P;
			holder = manager.hudPos3;
		}
		hud.gameObject.SetActive(true);
		List<GameObject> huds = new List<GameObject>();
		foreach (Transform child in holder.transform) {
			huds.Add(child.gameObject);
		}
		hudHolder = huds.ToArray();
	}

	/// <summary>
	/// Drops count pieces of scrap at the object's position, spread at random around it when
	/// scatter is set.
	/// </summary>
	public void spawnScrap(GameObject from, int count, bool scatter) {
		for (int i = 0; i < count; i++) {
			Vector3 position = from.transform.position;
			if (scatter) {
				position = position + new Vector3(Random.Range(-1f, 1f), Random.Range(0f, 1f), 0);
			}
			Instantiate(scrap, position, Quaternion.identity);
		}
	}
}
