/*
 * Runs the graphics options screen. Start matches the current screen size to a resolution slider
 * index, and Update applies the quality slider, the fullscreen toggle and the chosen resolution
 * every frame while refreshing their labels. setQuality, setFullScreen and setResolution open one
 * control and record it in buttonState; B closes it and returns focus to its button, and a B press
 * with no control open returns to the options menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Graphics_menu : MonoBehaviour {

	public GameObject optionsMenu;
	public Slider qualityLevel;
	public Slider resolutionLevel;

	public Button graphicsButton;
	public Button fullScreenButton;
	public Button resolutionButton;

	public Text qualityLabel;
	public Text resolutionLabel;

	public Toggle fullScreenMode;

	bool isFullScreen;

	int screenHeight;
	int screenWidth;

	/// <summary>
	/// Identifiers buttonState takes for each open control; 0 means none is open.
	/// </summary>
	private int qualityState = 1;
	private int fullscreenState = 2;
	private int resolutionState = 3;

	int buttonState;
	/// <summary>
	/// Declared with the same name as the inherited Behaviour.enabled, so this field is what the
	/// code reads and writes here; it stays true while a control is open and until backButton
	/// clears it.
	/// </summary>
	bool enabled;

	void OnEnable() {
		graphicsButton.Select ();
	}

	void Start() {
		// Sizes outside this list leave the slider at its existing value.
		if (Screen.width == 1280 && Screen.height == 720) {
			resolutionLevel.value = 0;
		} else if (Screen.width == 1360 && Screen.height == 768) {
			resolutionLevel.value = 1;
		} else if (Screen.width == 1366 && Screen.height == 768) {
			resolutionLevel.value = 2;
		} else if (Screen.width == 1600 && Screen.height == 900) {
			resolutionLevel.value = 3;
		} else if (Screen.width == 1920 && Screen.height == 1080) {
			resolutionLevel.value = 4;
		} else if (Screen.width == 2048 && Screen.height == 1152) {
			resolutionLevel.value = 5;
		}
	}

	void Update() {
		// Applied every frame, so moving the slider changes quality at once.
		QualitySettings.SetQualityLevel((int)qualityLevel.value);

		textUpdate();

		if (fullScreenMode.isOn) {
			Screen.fullScreen = true;
			isFullScreen = true;
		} else if (!fullScreenMode.isOn) {
			Screen.fullScreen = false;
			isFullScreen = false;
		}

		// SetResolution is called every frame with the slider's choice and the current fullscreen
		// flag.
		resolutionUpdate();

		for (int i = 1; i <= 4; i ++) {
			if (Input.GetButtonDown ("B_P" + i)) {
				// Closing a control puts focus back on the button that opened it.
				if (buttonState == qualityState) {
					buttonState = 0;
					graphicsButton.Select ();
				}
				if (buttonState == fullscreenState) {
					buttonState = 0;
					fullScreenButton.Select ();
				}
				if (buttonState == resolutionState) {
					buttonState = 0;
					resolutionButton.Select ();
				}
				qualityLevel.gameObject.SetActive(false);
				qualityLabel.gameObject.SetActive(false);
				resolutionLevel.gameObject.SetActive(false);
				resolutionLabel.gameObject.SetActive(false);
				fullScreenMode.gameObject.SetActive(false);
				StartCoroutine (backButton ());
			}
			// Checked after the close block in the same frame: if a control was open, enabled is
			// still true, so this press only closes it; a further press once backButton has
			// cleared the flag leaves the screen.
			if (Input.GetButtonDown ("B_P" + i) && !enabled) {
				optionsMenu.GetComponent<ButtonSelect>().enabled = true;
				optionsMenu.GetComponent<Options>().enabled = true;
				optionsMenu.GetComponent<Options>().setButton(true);
				this.gameObject.SetActive(false);
			}
		}
	}

	IEnumerator backButton() {
		yield return new WaitForSeconds (1);
		enabled = false;
	}

	private void textUpdate() {
		// Only the whole values 0 to 5 produce a label; any other value keeps the previous text.
		if (qualityLevel.value == 0) {
			qualityLabel.text = "Fastest";
		} else if (qualityLevel.value == 1) {
			qualityLabel.text = "Fast";
		} else if (qualityLevel.value == 2) {
			qualityLabel.text = "Simple";
		} else if (qualityLevel.value == 3) {
			qualityLabel.text = "Good";
		} else if (qualityLevel.value == 4) {
			qualityLabel.text = "Beautiful";
		} else if (qualityLevel.value == 5) {
			qualityLabel.text = "Fantastic";
		}
	}

	private void resolutionUpdate() {
		if (resolutionLevel.value == 0) {
			Screen.SetResolution(1280, 720, isFullScreen);
			resolutionLabel.text = "1280x720";
		} else if (resolutionLevel.value == 1) {
			Screen.SetResolution(1360, 768, isFullScreen);
			resolutionLabel.text = "1360x768";
		} else if (resolutionLevel.value == 2) {
			Screen.SetResolution(1366, 768, isFullScreen);
			resolutionLabel.text = "1366x768";
		} else if (resolutionLevel.value == 3) {
			Screen.SetResolution(1600, 900, isFullScreen);
			resolutionLabel.text = "1600x900";
		} else if (resolutionLevel.value == 4) {
			Screen.SetResolution(1920, 1080, isFullScreen);
			resolutionLabel.text = "1920x1080";
		} else if (resolutionLevel.value == 5) {
			Screen.SetResolution(2048, 1152, isFullScreen);
			resolutionLabel.text = "2048x1152";
		}
	}

	public void toggleFullscreen() {
		fullScreenMode.isOn = !fullScreenMode.isOn;
	}

	public void setQuality() {
		// Opening any control sets the flag so the next B closes it instead of leaving the screen.
		enabled = true;
		qualityLevel.gameObject.SetActive(true);
		qualityLabel.gameObject.SetActive(true);
		qualityLevel.Select ();
		buttonState = qualityState;
	}

	public void setFullScreen() {
		enabled = true;
		fullScreenMode.gameObject.SetActive(true);
		fullScreenMode.Select ();
		buttonState = fullscreenState;
	}

	public void setResolution() {
		enabled = true;
		resolutionLevel.gameObject.SetActive(true);
		resolutionLabel.gameObject.SetActive(true);
		resolutionLevel.Select ();
		buttonState = resolutionState;
	}

}
