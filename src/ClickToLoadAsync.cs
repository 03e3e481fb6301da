using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Level select and loader. Left and right cycle stages, the chosen level loads in the background,
/// and it activates on a Jump press.
/// </summary>
public class ClickToLoadAsync : MonoBehaviour {

	public float thetaX = 500;
	public float thetaY = 500;
	public float thetaZ = 500;

	public float loadDelay = 3f;

	private GameController controller;
	private float stepSize;

	public Slider loadingBar;
	public GameObject loadingImage;
	public GameObject loadedText;
	public GameObject loadingText;

	//Scrolling border variables
	public float speedTop = -0.8f;
	public float speedBottom = 0.8f;

	public GameObject loadingCog;
	public float buttonState;
	public Scrollbar bar;

	public Button stage1;
	public Button stage2;

	public GameObject scrollLevel;
	public GameObject left;
	public GameObject right;
	public GameObject topBorder;
	public GameObject bottomBorder;

	private bool gameLoaded;
	private bool selected;

	AsyncOperation async;

	void Awake() {
		controller = GameController.controller;
	}

	public void ClickAsynce(int level) {
		Debug.Log ("loading " + level);
		loadingImage.SetActive (true);
		scrollLevel.SetActive (false);
		StartCoroutine (displayLoadingScreen (level));
	}

	void Start() {
		// Scrollbar value per step. With 2 steps it is 1, so state 1 gives value 1.
		stepSize = 1f / (bar.numberOfSteps - 1);
	}
	//Scrolls the borders based on time

	private void scrollingBorders() {

		topBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedTop, 0f);
		bottomBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedBottom, 0f);

	}
	//Once the game is loaded, check for input, set load to true, allow game to load

	private void gameReady() {
		if (gameLoaded) {
			loadingText.SetActive (false);
			loadedText.SetActive (true);

			for(int i=1; i <= 4; i ++) {
				if (Input.GetButtonDown("Jump_P"+i)) {
					selected = true;
					async.allowSceneActivation = true;
				}
			
			}
		}
	}

	IEnumerator changeState(float state) {
		yield return new WaitForSeconds(0.2f);
		// The modulo wraps the index. With 2 steps, left from 0 gives (0 + 2 - 1) % 2 = 1.
		buttonState = state % bar.numberOfSteps;
	}
		
	//uses the input axis to control the selected level

	void FixedUpdate() {
		for (int i = 1; i <= 4; i ++) {
			float horizontal = Input.GetAxis("Horizontal_P" + i);
			// Only full deflection of exactly 1 or -1 steps the selection.
			if (horizontal == -1) {
				StopCoroutine("changeState");
				StartCoroutine("changeState", buttonState + bar.numberOfSteps - 1);
			} else if (horizontal == 1) {
				StopCoroutine("changeState");
				StartCoroutine("changeState", buttonState + 1);			
			}
		}
		//once the loading is complete, stop the cog
		if (!gameLoaded) {
			// The cog spins until gameLoaded is set.
			loadingCog.transform.Rotate (thetaX * Time.deltaTime, thetaY * Time.deltaTime, thetaZ * Time.deltaTime);
		}
	}

	void buttonHandler() {
		if (buttonState == 0) {
			stage1.GetComponent<Button>().Select ();
		} else if (buttonState == 1) {
			stage2.GetComponent<Button>().Select ();
		}
	}

	void Update() {
		buttonHandler ();
		scrollingBorders ();
	
		//Puts the selected value into the scrollbar
		bar.value = stepSize * buttonState;

		for (int i = 1; i <= 4; i ++) {
			// Back returns to character select until a player has confirmed a loaded level.
			if (Input.GetButtonDown ("B_P" + i) && !selected) {
				Application.LoadLevel("CharSelect_menu");
			}
		}
	}

	IEnumerator displayLoadingScreen(int level) {
		loadingCog.gameObject.SetActive (true);
		async = Application.LoadLevelAsync (level);
		// With activation held off, the load stops short of completion and isDone stays false
		// until activation is allowed.
		while (!async.isDone) {
			async.allowSceneActivation = false;
			//Delays the loading for the specified amount of seconds
			StartCoroutine(delay());
			yield return null;
		}
	}

	IEnumerator delay() {
		yield return new WaitForSeconds (loadDelay);
		gameLoaded = true;
		//Doesn't rotate on z axis when finished loading
		loadingCog.transform.Rotate (thetaX * Time.deltaTime, thetaY * Time.deltaTime, thetaZ * 0f);
		// Once loadDelay has passed a delay finishes every frame, so Jump is polled every frame
		// from then on.
		gameReady ();
	}
}
