/*
 * Lets players configure a match through several horizontal option lists. Each list is a row of
 * buttons mirrored by a scrollbar. FixedUpdate turns axis input into delayed coroutines that move
 * within the focused list or between lists. Update redraws the scrollbars, keeps focus on the
 * current button, and turns the states of lists 0 to 3 into mode, lives, time and player count. B
 * hands control back to the game mode menu. select copies the choices into GameController and
 * loads the character selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class SingleSettings : MonoBehaviour {
    private GameController controller;
    private Timer  timeSettings;
    
#region Variables
    private float stepSize;
    public GameObject gameMode;
    public Text note;
    public GameObject AIMenu;
    /// <summary>
    /// One option list: its buttons, the scrollbar that shows its position, and the chosen index.
    /// </summary>
    [System.Serializable]
    public struct menuList
    {
        public Button[] buttons;
        public Scrollbar bar;
        public int buttonState;
    }

    public int numPlayers = 1;
    /// <summary>
    /// Starts at -1, the same value that state 9 of the lives list maps to.
    /// </summary>
    private int numLives = -1;
    private bool bots = true;
    private bool enabled;
    private bool team;
    private int currentList;
    /// <summary>
    /// Number of lists that can take focus. modeMenu sets it to the full count or to one less.
    /// </summary>
    private int length;
    public Text modeDescription;
    public Image imageVS;
    public Image imageKOH;
    private int timeMinutes;
    public menuList[] menus;
#endregion

    void OnEnable()
    {
        menus[currentList].buttons[menus[currentList].buttonState].Select();    
    }

	void Start ()
    {

        controller = GameController.controller;
        timeSettings = Timer.timer;
        length = menus.Length;
	}

    IEnumerator changeState(int state)
    {
        yield return new WaitForSeconds(0.2f);
        // Wraps by the scrollbar's step count: with 3 steps, a target of 3 becomes 0.
        menus[currentList].buttonState = state % menus[currentList].bar.numberOfSteps;
    }   

    IEnumerator changeList(int state)
    {
        yield return new WaitForSeconds(0.2f);
        // Wraps within length, so any list at or beyond length cannot get focus.
        currentList = state % length;
    }   

    void FixedUpdate()
    {
        for(int i = 1; i <= 4; i ++)
        {
            float h = Input.GetAxis("Horizontal_P" + i); 
            // Left adds steps - 1, which modulo steps is one step back: with 3 steps, state 0
            // becomes 2.
            if(h == -1)
            {
                // The coroutine is restarted every fixed step while the axis is held at -1 or 1,
                // so the 0.2 s wait only finishes once the axis leaves that value. A held press
                // therefore moves one step.
                StopCoroutine("changeState");
                StartCoroutine("changeState", menus[currentList].buttonState + (menus[currentList].bar.numberOfSteps -1));
            }
            else if(h == 1)
            {
                StopCoroutine("changeState");
                StartCoroutine("changeState", menus[currentList].buttonState + 1);
            }
                
            float v = Input.GetAxis("Vertical_P" + i); 
            if(v == 1)
            {
                StopCoroutine("changeList");
                // Uses the same wrap trick across the focusable lists: with length 4, up from list
                // 0 goes to list 3.
                StartCoroutine("changeList", currentList+(length -1));
            }   
            else if(v == -1)
            {
                StopCoroutine("changeList");
                StartCoroutine("changeList", currentList+1);
            }                
        }           
    }

    private void modeMenu(int menu)
    {
        switch(menus[menu].buttonState)
        {
        // Mode 0 shows AIMenu and lets every list take focus. Mode 1 is one player without bots.
        // Mode 2 is four players in teams with bots. Modes 1 and 2 hide AIMenu and drop the last
        // list from focus.
        case 0:
            AIMenu.SetActive(true);
            length = menus.Length;
            team = false;
            bots = true;
            break;
        case 1:
            AIMenu.SetActive(false);
            length = menus.Length -1;
            numPlayers = 1;
            team = false;
            bots = false;
            break;
        case 2:
            AIMenu.SetActive(false);
            length = menus.Length -1;
            numPlayers = 4;
            team = true;
            bots = true;
            break;
        
        }    
    }

    private void livesMenu(int menu)
    {
        // State 9 maps to -1. Any other state n gives n + 1 lives, so state 0 means one life.
        if(menus[menu].buttonState == 9)
        {
            numLives = -1;
        }
        
        else
        {
            numLives = menus[menu].buttonState + 1;
        }
    }

    private void timeMenu(int menu)
    {    
        // State n gives n + 1 minutes, so state 0 means one minute.
        timeMinutes = menus[menu].buttonState + 1;
    }

	void Update ()
    {
        for(int i = 0; i < length; i ++)
        {
            // Places each focusable scrollbar at its state: 5 steps give a stepSize of 0.25, so
            // state 2 sets the value to 0.5.
            stepSize = 1.0f/(menus[i].bar.numberOfSteps - 1);
            menus[i].bar.value = stepSize * menus[i].buttonState;
        }
            
        menus[currentList].buttons[menus[currentList].buttonState].Select();

        // These are applied again every frame, so the settings always follow the current list
        // states.
        modeMenu(0);
        livesMenu(1);
        timeMenu(2);

        if(!team && bots)
        {
            // Only mode 0 takes the player count from menus[3], where state 0 means 2 players.
            numPlayers = menus[3].buttonState + 2;
        }

        for(int i = 1; i <= 4; i++)
        {
            if(Input.GetButtonDown("B_P" + i))
            {
                // Re-enables the game mode menu's input components and buttons, then deactivates
                // this panel.
                gameMode.GetComponent<ButtonSelect>().enabled = true;
                gameMode.GetComponent<Game_mode>().enabled = true;
                gameMode.GetComponent<Game_mode>().setButton(true);
                this.gameObject.SetActive(false);
                modeDescription.gameObject.SetActive(true);
                imageVS.enabled = true;
                imageKOH.enabled = true;
            }
        }
	}

    public void select()
    {
        // The settings reach the next scene through GameController.
        controller.teams = team;
        controller.bots = bots;
        controller.numPlayers = numPlayers;
        controller.numLives = numLives;
        controller.timeMinutes = timeMinutes;

        Application.LoadLevelAsync("CharSelect_menu");
    }
}
