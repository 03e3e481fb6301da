/*
 * Tints the renderer by the root PlayController's playerInt, lightening slots 2 and 3 toward red
 * and blue when teams are on, and each frame drives the shader's _Leveling value from that
 * controller's Leveling flag.
 */
using UnityEngine;

public class GlowColour : MonoBehaviour {

	bool leveling;
	public float t;

	private GameController controller;

	void Start() {
		controller = GameController.controller;
		switch (transform.root.GetComponent<PlayController>().playerInt) {
		case 0:
			GetComponent<Renderer>().material.SetColor("_Color", Color.red);
			break;
		case 1:
			GetComponent<Renderer>().material.SetColor("_Color", Color.blue);
			break;
		case 2:
			GetComponent<Renderer>().material.SetColor("_Color", Color.green);
			if (controller.teams) {
				GetComponent<Renderer>().material.SetColor("_Color", Color.Lerp(Color.red, Color.white, 0.5f));
			}
			break;
		case 3:
			GetComponent<Renderer>().material.SetColor("_Color", Color.yellow);
			if (controller.teams) {
				GetComponent<Renderer>().material.SetColor("_Color", Color.Lerp(Color.blue, Color.white, 0.5f));
			}
			break;
		}
	}

	void Update() {
		leveling = transform.root.GetComponent<PlayController>().Leveling;
		if (leveling) {
			// PingPong over time times 8 goes 0 to 1 and back every 0.25 seconds; without leveling
			// the value is held at 0.
			t = Mathf.PingPong (Time.time * 8.0f, 1.0f);
			GetComponent<Renderer>().material.SetFloat("_Leveling", t);
		} else {
			t = 0;
			GetComponent<Renderer>().material.SetFloat("_Leveling", t);
		}

	}
}
