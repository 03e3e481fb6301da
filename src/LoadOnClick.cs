/*
 * Loads a scene by its build index and is meant to be called from a UI button.
 */
using UnityEngine;

public class LoadOnClick : MonoBehaviour {

    public GameObject loadingImage;

    public void LoadScene(int level)
    {
        Application.LoadLevel(level);    
    }
}
