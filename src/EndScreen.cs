/*
 * Caches the shared GameController in Awake; getScore prints each entry of its score collection to
 * the console.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour {

	public GameObject[] playerFields;

	private GameController controller;

	void Awake() {
		controller = GameController.controller;
	}

	void Update() {
	
	}



	void getScore() {
		foreach (int score in controller.score) {
			print (score);
		}
	}

	void playerFieldGenerator(int player) {

	}
}
