/*
 * A B press from any of players one to four re-enables the options menu's ButtonSelect and
 * Options, shows its buttons, then hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour {

	public  GameObject optionsMenu;

	void Update () {
	
		for(int i = 1; i <= 4; i++) {
			if (Input.GetButtonDown("B_P" + i)) {
				optionsMenu.GetComponent<ButtonSelect>().enabled = true;
				optionsMenu.GetComponent<Options>().enabled = true;
				optionsMenu.GetComponent<Options>().setButton(true);
				this.gameObject.SetActive(false);
			}
		}
	}

}
