/*
 * Runs one player's slot on the character selection screen. The slot's player string is appended
 * to the input names. Pressing Pause joins the slot and notifies GameSetup. While joined, vertical
 * input cycles position through four choices shown on a scrollbar, and Jump locks the choice,
 * tints the panel and calls GameSetup.next. B unlocks a locked choice; before anything is locked,
 * B returns to the menu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class characterSelect : MonoBehaviour {
    private GameController controller;

    #region Variables
    
    /// <summary>
    /// Appended to each input name; for example, "1" reads Vertical_P1 and Jump_P1.
    /// </summary>
    public string player;
    public bool selected;
    public bool playing;
    public GameObject closedPanel;
    private float stepSize;
    private Scrollbar bar;
    public Image wait;
    public int position = 2;
    /// <summary>
    /// Stays -1 while no choice is locked.
    /// </summary>
    public int selectedChar = -1;
    public float speed = -0.8f;
    public GameObject left;
    public GameObject right;
    private bool scroll;
    
    
    private GameSetup setup;
    public GameObject readySplash;

    #endregion

    void Awake()
    {
        setup = GameController.controller.GetComponent<GameSetup>();
        setup.readySplash = readySplash;
    }
    
    void Start () 
    {
        controller = GameController.controller;
        bar = GetComponent<Scrollbar>();
        // Spreads the positions evenly over the scrollbar; with 4 steps, each step is a third.
        stepSize = 1.0f / (bar.numberOfSteps - 1);
    }

    private void scrollingBorders()
    {   
        if(scroll) {
            left.GetComponent<Renderer>().material.mainTextureOffset += new Vector2(0f, speed);
            right.GetComponent<Renderer>().material.mainTextureOffset += new Vector2(0f, speed);
        }
    }

    IEnumerator updatePos (int pos) {
        scroll = true;
        yield return new WaitForSeconds(0.2f);
        scroll = false;
        // Wraps into 0 to 3 whatever the scrollbar's step count is.
        position = (pos) % 4;
    }

    void FixedUpdate() {
        if (!selected && playing) {
            // Only an axis value of exactly -1 or 1 counts as a move.
            float v = Input.GetAxis("Vertical_P" + player);
            
            if (v == 1)
            {
                speed = 0.005f;
                // The coroutine is restarted every fixed step while the stick is held, so the 0.2
                // s wait finishes only after the stick is released. This gives one move per press,
                // with the strips scrolling meanwhile.
                StopCoroutine("updatePos");
                StartCoroutine("updatePos", position + 1);
            }
            
            else if (v == -1)
            {
                speed = -0.005f;
                StopCoroutine("updatePos");
                // Adding 3 and wrapping by 4 steps back one place: position 0 becomes 3.
                StartCoroutine("updatePos", position + 3);
            }
        }
    }

    void Update () {

        scrollingBorders();

        if(Input.GetButtonDown("Pause_P" + player))
        {
            playing = true;
            closedPanel.SetActive(false);
            setup.toPlay();
        }

        // Before a choice is locked, B leaves for the menu scene. Once a choice is locked, the B
        // check below unlocks it instead.
        if (Input.GetButtonDown("B_P" + player) && !selected)
            Application.LoadLevelAsync("menu");

        if(playing) 
        {
            // For example, position 2 with 4 steps gives a value of about 0.667.
            bar.value = stepSize * position;
            
            if (Input.GetButtonDown("Jump_P" + player) && !selected) {
                switch(this.player)
                {
                    case "1":
                        transform.parent.GetComponent<Image>().color= Color.red;
                        break;
                        
                    case "2":
                        transform.parent.GetComponent<Image>().color= Color.blue;
                        break;
                        
                    case "3":
                        transform.parent.GetComponent<Image>().color= Color.green;
                        // In team games, players 3 and 4 get a colour halfway between white and
                        // red or blue instead of green or yellow.
                        if(controller.teams)
                        {
                            transform.parent.GetComponent<Image>().color= Color.Lerp(Color.red, Color.white, 0.5f);
                        }
                        break;
                        
                    case "4":
                        transform.parent.GetComponent<Image>().color= Color.yellow;
                        if(controller.teams)
                        {
                            transform.parent.GetComponent<Image>().color= Color.Lerp(Color.blue, Color.white, 0.5f);
                        }
                        break;
                }
                
                // Locks the choice before GameSetup.next runs, so selectedChar is already set when
                // next is called.
                this.selected = true;
                this.selectedChar = this.position;
                setup.next();                
            }
            
            if (Input.GetButtonDown("B_P" + player)) {
                transform.parent.GetComponent<Image>().color= Color.white;    
                this.selected = false;
                this.selectedChar = -1;
            }
        }

	}
}
