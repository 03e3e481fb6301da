/*
 * Runs King of the Hill mode when GameController.Mode starts with "King". Awake fills platform
 * from the child objects and starts switchPlatforms, which hides the active platform, clears all
 * occupants, waits 3 seconds, shows a different random platform for 30 seconds, then repeats. The
 * trigger callbacks add and remove occupants in players, and Update awards them points once per
 * second.
 */
using UnityEngine;
using System.Collections;

public class KingOfTheHill : MonoBehaviour {

	public int numPlatforms;
	private GameObject[] platform;

	public GameObject[] players;

	private float lastTime;

	private GameController controller;

	void Awake() {
		controller = GameController.controller;
		if (controller.Mode.StartsWith("King")) {
			controller.king = true;
			platform = new GameObject[numPlatforms];
			players = new GameObject[controller.numPlayers];
			int i = 0;
			// Children fill platform in hierarchy order, so the child count must not exceed
			// numPlatforms.
			foreach (Transform child in this.transform) {
				platform[i] = child.gameObject;
				i ++;
			}
			StartCoroutine (switchPlatforms (0));
		}
	}

	IEnumerator switchPlatforms(int previous) {
		platform[previous].SetActive(false);
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player")) {
			if (player.GetComponent<PlayController>().isActiveAndEnabled) {
				player.GetComponent<PlayController>().KOH.SetActive(false);
			}
		}

		// Clearing occupants stops anyone scoring while no platform is active.
		for (int i = 0; i < controller.numPlayers; i++) {
			players[i] = null;
		}

		yield return new WaitForSeconds (3);
		int next = previous;
		// Draws again each frame until it gets an index that differs from previous and holds a
		// platform, so at least two platforms are needed to finish.
		while (next == previous || platform[next] == null) {
			next = Random.Range(0, platform.Length);
			yield return null;
		}

		platform[next].SetActive(true);
		yield return new WaitForSeconds (30);

		// Restarting itself repeats the 3-second gap and 30-second active period indefinitely.
		StartCoroutine(switchPlatforms(next));
	}

	void OnTriggerEnter2D(Collider2D player) {
		// Only colliders on layer 9 count as players.
		if (player.gameObject.layer == 9) {
			GameObject go = player.transform.root.gameObject;
			int newPlayer = go.GetComponent<PlayController>().playerInt;
			// Fills the first empty slot unless this playerInt is already listed, so a player is
			// recorded once.
			for (int i = 0; i < controller.numPlayers; i++) {
				if (players[i] == null) {
					go.GetComponent<PlayController>().KOH.SetActive(true);
					players[i] = go;
					break;
				} else {
					int p = players[i].GetComponent<PlayController>().playerInt;
					if (p == newPlayer) {
						break;
					}
					continue;
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D player) {
		if (player.gameObject.layer == 9) {
			GameObject go = player.transform.root.gameObject;
			int newPlayer = go.GetComponent<PlayController>().playerInt;
			for (int i = 0; i < controller.numPlayers; i++) {
				if (players[i] != null) {
					int p = players[i].GetComponent<PlayController>().playerInt;
					if (p == newPlayer) {
						go.GetComponent<PlayController>().KOH.SetActive(false);
						players[i] = null;
					}
				}
			}
		}
	}

	void Update() {
		// Once per second, each listed player gets one kingPoints point at its playerInt index.
		if (Time.time > lastTime + 1) {
			lastTime = Time.time;
			foreach (GameObject player in players) {
				if (player != null) {
					player.GetComponent<PlayController>().KOH.SetActive(true);
					int pInt = player.GetComponent<PlayController>().playerInt;
					controller.kingPoints[pInt]++;
				}
			}
		}
	}


}
