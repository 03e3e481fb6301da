/*
 * Drives the game mode menu, whose buttonState runs from 0 (practice) through 1 (VS) to 2 (King).
 * FixedUpdate reads every player's axes and starts changeState, which sets the image to fade in
 * and the one to fade out, spins the cog and scrolls the borders for 0.25 seconds, and only then
 * commits the new state. Update animates the cog and crossfade, selects the button for the current
 * state, and lets B return to the main menu. The Practice, VS and King handlers write the chosen
 * settings into the shared GameController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Game_mode : MonoBehaviour {

	private GameController controller;
	private MenuManager menuManager;

	public Scrollbar bar;
	private float loadProgress;
	private float stepSize;
	public float speedTop = -0.8f;
	public float speedBottom = 0.8f;

	public GameObject practiceButton;
	public GameObject singleButton;
	public GameObject multiButton;

	/// <summary>
	/// Set in Start to the last direct child that has an Animation.
	/// </summary>
	private Animation anim;

	public Transform selectCog;
	private bool spinCog;
	private int direction;

	public Image left;
	public Image right;

	public Image imageVS;
	public Image imageKOH;
	public Image imagePrac;

	private float startTime;
	/// <summary>
	/// Image faded in (Visible) and out (Hidden) during a transition.
	/// </summary>
	private Image Visible;
	private Image Hidden;

	/// <summary>
	/// Stored as a float and compared against 0, 1 and 2.
	/// </summary>
	public float buttonState;

	public GameObject singleOptions;
	public Text modeDescription;

	public Vector3 originalPosition;
	private bool scroll;
	public GameObject topBorder;
	public GameObject bottomBorder;

	void Start() {
		controller = GameController.controller;
		menuManager = MenuManager.menuManager;

		// Reference point for posCheck.
		originalPosition = singleButton.transform.position;
		// The starting state's image is the one shown, so the first step fades it out.
		Visible = buttonState == 0 ? imagePrac : (buttonState == 2 ? imageKOH : imageVS);

		foreach (Transform child in transform) {
			if (child.GetComponent<Animation>() != null) {
				anim = child.GetComponent<Animation>();
			}
		}
	}

	private void scrollingBorders() {
		if (scroll) {
			// Offsets grow each frame rather than being derived from time, so the texture moves
			// only while scroll is set.
			topBorder.GetComponent<Renderer>().material.mainTextureOffset += new Vector2(speedTop, 0f);
			bottomBorder.GetComponent<Renderer>().material.mainTextureOffset += new Vector2(speedBottom, 0f);
		}
	}

	IEnumerator changeState(float state) {
		if (state == 0) {
			Visible = imagePrac;
			Hidden = imageVS;
		} else if (state == 1) {
			// Moving to VS fades out whatever was showing; if VS was already visible, Hidden keeps
			// its previous image.
			if (Visible != imageVS) {
				Hidden = Visible;
			}
			Visible = imageVS;
		} else if (state == 2) {
			Visible = imageKOH;
			Hidden = imageVS;
		}
		spinCog = true;
		startTime = Time.time;
		scroll = true;
		// buttonState changes only after the wait, so buttonHandler keeps the old selection during
		// the spin.
		yield return new WaitForSeconds (0.25f);
		scroll = false;
		buttonState = state;
		spinCog = false;

	}

	bool posCheck(GameObject button) {
		// True only when the button is strictly within 10 units of originalPosition on both x and
		// y.
		return ((button.transform.position.x < originalPosition.x + 10 && button.transform.position.x > originalPosition.x - 10) && (button.transform.position.y < originalPosition.y + 10 && button.transform.position.y > originalPosition.y - 10));
	}

	void buttonHandler() {
		if (buttonState == 0) {
			practiceButton.GetComponent<Button>().Select ();
			right.enabled = true;
			left.enabled = false;
			modeDescription.text = "Practice combos";
		} else if (buttonState == 1) {
			singleButton.GetComponent<Button>().Select ();
			right.enabled = true;
			left.enabled = true;
			modeDescription.text = "Fight against other players, AI, or in teams";
		} else if (buttonState == 2) {
			multiButton.GetComponent<Button>().Select ();
			right.enabled = false;
			left.enabled = true;
			modeDescription.text = "Gain more points by standing in the glowing areas";
		}
	}


	void FixedUpdate() {
		for (int i = 1; i <= 4; i ++) {
			float vertical = Input.GetAxis("Vertical_P"+i);
			float horizontal = Input.GetAxis ("Horizontal_P" + i);
			// While a transition runs, all input is ignored, so steps cannot stack.
			if (!spinCog) {
				if (vertical == 1 || horizontal == -1) {
					if (buttonState != 0) {
						speedTop = -0.005f;
						speedBottom = 0.005f;
						StopCoroutine("changeState");
						StartCoroutine(changeState(buttonState - 1));
						direction = -1;
						// Skips the forward check so one player's input cannot step both ways in
						// the same tick.
						continue;
					}
				}
				if (vertical == -1 || horizontal == 1) {
					if (buttonState != 2) {
						speedTop = 0.005f;
						speedBottom = -0.005f;
						StopCoroutine("changeState");
						StartCoroutine(changeState(buttonState + 1));
						direction = 1;
					}
				}
			}
		}
	}
		
	void Update() {
		
		if (spinCog) {
			// Children counter-rotate at the same rate, so they keep their orientation while the
			// cog turns.
			selectCog.Rotate(0, 0, direction * Time.deltaTime * 200);
			foreach (Transform child in selectCog) {
				child.Rotate(0, 0, -direction * Time.deltaTime * 200);
			}
			// The factor 4 makes the fade finish in 0.25 seconds, matching the wait in
			// changeState: 0.125 seconds in gives the halfway colour.
			Visible.color = Color.Lerp(Color.clear, Color.white, (Time.time - startTime) * 4);
			Hidden.color = Color.Lerp(Color.white, Color.clear, (Time.time - startTime) * 4);
		}
		buttonHandler ();
		scrollingBorders ();
		for (int i = 1; i <= 4; i ++) {
			// Going back is blocked during a transition.
			if (Input.GetButtonDown ("B_P" + i) && !spinCog) {
				menuManager.returnToMainMenu();
			}
		}
		if (Input.GetKey("escape")) {
			Application.Quit();
		}


	}

	public void setButton(bool state) {
		practiceButton.SetActive (state);
		singleButton.SetActive (state);
		multiButton.SetActive (state);
	}

	public void Practice() {
		if (!spinCog) {
			controller.Mode = "Practice";
			controller.teams = false;
			controller.bots = false;
			controller.numPlayers = 2;
			controller.numLives = -1;
			Application.LoadLevelAsync("CharSelect_menu");
		}
	}

	public void VS() {
		if (!spinCog) {
			controller.Mode = "VS";
			singleOptions.SetActive(true);
			modeDescription.gameObject.SetActive(false);
			imageVS.enabled = false;
			// Disables this menu's input and buttons so singleOptions takes over.
			this.GetComponent<Game_mode>().enabled = false;
			this.GetComponent<ButtonSelect>().enabled = false;
			setButton(false);
		}
	}

	public void King() {
		if (!spinCog) {
			controller.Mode = "King";
			singleOptions.SetActive(true);
			modeDescription.gameObject.SetActive(false);
			imageKOH.enabled = false;
			this.GetComponent<Game_mode>().enabled = false;
			this.GetComponent<ButtonSelect>().enabled = false;
			setButton(false);
		}
	}

}
