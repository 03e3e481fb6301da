using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Shared instance, null until this object's Awake runs.
	/// </summary>
	public static GameManager manager;

	public Canvas canvas2P;
	public Canvas canvas3P;
	public Canvas canvas4P;
	public Canvas canvasTeam;
	public Canvas selectedCanvas;
	public Canvas etcCanvas;
	public Canvas pauseScreen;
	public Canvas commandListSpash;
	public Canvas trainingCanvas;
	public Image resultBG;

	public GameObject hudPos2;
	public GameObject hudPos3;
	public GameObject hudPos4;
	public GameObject teamPos;

	public GameObject scoreText;
	public Button contButton;
	public Button restButton;
	public Button trainingButton;
	public Button commandList;
	public Button quitButton;

	public GameObject super;
	public GameObject [] afterSuper;
	public GameObject [] death;
	public Light [] lights;
	public GameObject[] spawnPoints;
	public GameObject[] Players;
	public GameObject[] TeamPlayers;
	public GameObject[] PracticePlayers;
	public GameObject[] eventSys;

	public bool teams;
	// Use this for initialization

	void Awake()
	{
		// Assigned in Awake so other scripts can use it from their Start; a second GameManager
		// would overwrite it.
		manager = this;
		Time.timeScale = 1;
	}
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
		// Only a match (a scene with spawn points) pauses. Pause opens the pause menu and stops
		// time; Pause again closes it, unless the command list is open.
		if (spawnPoints.Length == 0) {
			return;
		}
		for (int i = 1; i <= 4; i++) {
			if (Input.GetButtonDown("Pause_P" + i)) {
				if (!pauseScreen.gameObject.activeSelf) {
					pauseScreen.gameObject.SetActive(true);
					Time.timeScale = 0;
					contButton.Select();
				} else if (!commandListSpash.gameObject.activeSelf) {
					resume();
				}
				break;
			}
		}
	}

	public void resume() {
		pauseScreen.gameObject.SetActive(false);
		Time.timeScale = 1;
	}
}
