/*
 * Keeps character-select state in a static instance marked DontDestroyOnLoad. next copies the
 * characters of the leading run of selected, playing slots from list into Chars and counts them in
 * numPlayers, while toPlay sets numSelectable from the highest playing slot. Update shows
 * readySplash when those counts match, and a Pause press then calls charReady, which picks level
 * select or practice from GameController settings. OnLevelWasLoaded re-fetches the GameController
 * and GameManager and clears the counts for scenes 2 and 5; scene 2 also rebinds Players.
 */
using UnityEngine;

public class GameSetup : MonoBehaviour {
	public static GameSetup setup;
	private GameManager gameManager;
	private GameController controller;

	public int numPlayers;
	public int numSelectable;


	public GameObject[] Players;
	
	[System.Serializable]
	public struct Character {
		public GameObject prefab;
		public string pic;
		public float superLength;
	}

	public Character [] list;

	public Character [] Chars;

	public GameObject readySplash;
	private bool ready;




	void Awake() {
		if (setup == null) {
			DontDestroyOnLoad(gameObject);
			setup = this;
		} else if (setup != this) {
			setup = this;
		}
		controller = GameController.controller;
		gameManager = GameManager.manager;
	}

	void Start () {
		// Four slots indexed by player slot, filled by next.
		Chars = new Character[4];
		if (this.Players == null) {
			this.Players = new GameObject[4];
		}
	}

	void Update() {
		if (readySplash != null) {
			if (numSelectable == numPlayers && numSelectable >= 1) {
				// A lone human with no bots outside Practice cannot start; the splash is left as
				// it was.
				if (numPlayers == 1 && !controller.bots && controller.Mode != "Practice" ) {
					ready = false;
				} else {
					readySplash.SetActive(true);
					ready = true;
				}
			} else {
				readySplash.SetActive(false);
				ready = false;
			}

			for (int i = 0; i < Players.Length; i++) {
				if (Input.GetButtonDown("Pause_P" + (i + 1) ) && ready) {
					charReady();
				}
				if (Input.GetButtonDown("B_P" + ( i + 1) ) ) {
					// Backing out sets the count to the slot index, so player 3 pressing B leaves
					// numPlayers at 2.
					numPlayers = i;
					readySplash.SetActive(false);
				}
			}


		}

		// The count of picked players never goes below 0.
		if (numPlayers <= 0) {
			numPlayers = 0;
		}
	}

	void OnLevelWasLoaded(int level) {
		if (level == 2) {
			Debug.Log ("Char Select Loading");
			controller = GameController.controller;
			gameManager = GameManager.manager;
			resetNumPlayers ();
			Debug.Log ("Char Select Loaded");
			resetSetup ();
		} else if (level == 5) {
			controller = GameController.controller;
			gameManager = GameManager.manager;
			resetNumPlayers ();
		}
	}

	void resetNumPlayers() {
		numSelectable = 0;
		numPlayers = 0;
	}

	public void resetSetup() {
		// Teams takes priority over Practice when both apply.
		Players = gameManager.Players;

		if (controller.teams) {
			Players = gameManager.TeamPlayers;
		} else if ( controller.Mode == "Practice") {
			Players = gameManager.PracticePlayers;
		}


	}

	public void toPlay() {
		for (int i = 0; i < Players.Length; i++) {
			if (Players[i].GetComponent<characterSelect>().playing) {
				numSelectable = i + 1;
			}
		}
	}

	public void next () {
		for (int i = 0; i < Players.Length; i++) {
			if (Players[i].GetComponent<characterSelect>().selected && Players[i].GetComponent<characterSelect>().playing) {
				Chars[i] = list[Players[i].GetComponent<characterSelect>().selectedChar];

				numPlayers = i + 1;
			} else {
				// Stops at the first slot that is not ready: slots 0 and 1 ready and slot 2 not
				// gives 2, even if slot 3 is ready.
				break;
			}
		}

	}

	private void charReady() {
		// Branches are checked in order: human multiplayer first, then bots, then Practice.
		if (numPlayers > 1 && !controller.bots && controller.Mode != "Practice" ) {
			controller.numPlayers = numPlayers;
			Application.LoadLevelAsync("LevelSelect");
			readySplash.SetActive(false);
		} else if (controller.bots) {
			Application.LoadLevelAsync("LevelSelect");
			readySplash.SetActive(false);
		} else if ( controller.Mode == "Practice" ) {
			Application.LoadLevelAsync("Practice");
		} 



	}

}
