/*
 * Leaves the title screen for the "menu" scene when any of players 1 to 4 presses Jump, or when
 * start is called from a UI button.
 */
using UnityEngine;

public class Title_screen : MonoBehaviour 
{
    GameManager manager;
    MenuManager menuManager;
    
    void Awake()
    {
        manager = GameManager.manager;
        menuManager = MenuManager.menuManager;
    }

    void Update()
    {
        for (int i = 1; i <= 4; i++)
        {
            if (Input.GetButtonDown("Jump_P" + i))
            {
                Application.LoadLevel("menu");
            }
        }    
    }

    public void start()
    {
        Application.LoadLevel("menu");
    }
}
