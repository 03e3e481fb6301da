/*
 * Draws an on-screen label with the current scene index and a button that loads sceneToLoad. Both
 * show numbers counted from 1 rather than 0.
 */
using UnityEngine;

public class levelSelect : MonoBehaviour {

    public int sceneToLoad;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height - 80, 100, 30), "Current Scene: " + (Application.loadedLevel + 1));

        if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height - 50, 100, 40), "Load Scene " + (sceneToLoad + 1)))
            Application.LoadLevel(sceneToLoad);
    }
}
