/*
 * Scrolls the credits text upward and slides both border textures sideways. It loads "menu" when
 * any of players 1–4 presses their button, or the level named in level after 40 seconds.
 */
using UnityEngine;
using System.Collections;

public class Credits : MonoBehaviour {

	public GameObject textObj;
	private int speed = 50;
	public string level;
	private bool scroll;
	public GameObject leftBorder;
	public GameObject rightBorder;
	private float borderSpeed = -0.6f;

	void Update(){
		textObj.transform.Translate(Vector3.up * Time.deltaTime * speed);

		Renderer leftRenderer = leftBorder.GetComponent<Renderer>();
		leftRenderer.material.mainTextureOffset = new Vector2 (Time.time * borderSpeed, 0f);
		Renderer rightRenderer = rightBorder.GetComponent<Renderer>();
		rightRenderer.material.mainTextureOffset = new Vector2 (Time.time * borderSpeed, 0f);

		// This runs every frame and starts a new wait each time, so the first wait, begun on the
		// first frame, triggers the level switch.
		StartCoroutine (waitFor ());
		for (int i = 1; i <= 4; i++) {
			if (Input.GetButtonDown ("B_P" + i)) {
				Application.LoadLevel ("menu");
			}
		}

	}

	IEnumerator waitFor() {
		yield return new WaitForSeconds(40);
		Application.LoadLevel(level);
	}
}
