/*
 * A singleton that switches between menu canvases by GameObject name, hiding all the others first.
 * Its public handlers are wired to menu buttons. They ignore clicks while the main menu is
 * mid-transition, that is, while spinCog is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

    GameManager manager;

    public static MenuManager menuManager;
    public GameObject mainMenu;
    public GameObject[] menuCanvas;
    public Canvas titleScreenCanvas;
    public Canvas mainMenuCanvas;
    public Canvas optionsMenuCanvas;
           
    void Awake()
    {
        manager = GameManager.manager;
        // Stored in a static field so the other menu scripts can read it in their Start.
        menuManager = this;
    }

	// Update is called once per frame
	void Update () 
    {
	}

    void switchCanvas(string newCanvas)
    {
        setActiveCanvas(findCanvas(newCanvas));
        Debug.Log("Loaded " + newCanvas);
    }

    void setActiveCanvas(GameObject activeCanvas)
    {
        // Deactivates every listed canvas, skipping empty slots, so only the requested canvas ends
        // up active.
        for (int i = 0; i < menuCanvas.Length; i++)
            if (menuCanvas[i] != null)
                menuCanvas[i].SetActive(false);

        activeCanvas.SetActive(true);
    }

    GameObject findCanvas(string canvasName)
    {
        // Returns the first entry whose name matches exactly, or null when none does.
        for (int i = 0; i < menuCanvas.Length; i++)
            if (menuCanvas[i] != null && menuCanvas[i].name == canvasName)
            {
                Debug.Log(menuCanvas[i]);
                return menuCanvas[i];
            }

        return null;
    }
    
    public void returnToMainMenu()
    {
        switchCanvas("MainMenuCanvas");
    }

    public void quitGame()
    {
       if(!mainMenu.GetComponent<Main_menu>().spinCog)
        Application.Quit();
    }

    public void optionsMenu()
    {
        if(!mainMenu.GetComponent<Main_menu>().spinCog)
        switchCanvas("OptionsMenuCanvas");
    }

    public void playGame()
    {
        if(!mainMenu.GetComponent<Main_menu>().spinCog)
        switchCanvas("GameModeCanvas");
    }
}
