/*
 * When enabled, logs whether selectButton is active and gives it UI focus so navigation starts
 * there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonSelect : MonoBehaviour {

	public Button selectButton;

	void OnEnable() {
		Debug.Log(selectButton.isActiveAndEnabled);
		selectButton.Select();
	}

	IEnumerator select() {
		while(!selectButton.isActiveAndEnabled) {
			selectButton.Select ();
			yield return null;
		}
	}

}
