/*
 * Runs a four-entry options menu (0 controls, 1 graphics, 2 audio, 3 credits) with the same input
 * and timing pattern as the main menu. FixedUpdate starts changeState, which sets spinCog and
 * scroll for 0.25 s before it commits buttonState. Update reselects the matching button every
 * frame. Choosing controls, graphics or audio opens one window, then disables this component and
 * ButtonSelect and hides the buttons. Sound_menu undoes this by re-enabling both components and
 * calling setButton(true). Any player's B button returns to the main menu canvas through
 * MenuManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Options : MonoBehaviour {

    private GameController controller;
    private MenuManager menuManager;
    public static Options menuOptions;
    
#region Variables
    
    /// <summary>
    /// These are per-frame texture offset steps for the borders. FixedUpdate sets them to ±0.005
    /// according to the move direction.
    /// </summary>
    public float speedTop = -0.8f;
    public float speedBottom = 0.8f;
    
    
    private float loadProgress;
    private float stepSize;
    public GameObject controlsButton;
    public GameObject graphicsButton;
    public GameObject audioButton;
    public GameObject creditsButton;
    private Animation anim;
    public Transform selectCog;
    /// <summary>
    /// True during a 0.25 s transition. While it is set, it blocks axis input, the B button and the
    /// load handlers.
    /// </summary>
    private bool spinCog;
    private int direction;
    public Image left;
    public Image right;
    /// <summary>
    /// Holds the committed entry index: 0 controls, 1 graphics, 2 audio, 3 credits.
    /// </summary>
    public float buttonState;
    public GameObject graphicsWindow;
    public GameObject controlsWindow;
    public GameObject audioWindow;

    public Vector3 originalPosition;
    private bool scroll;
    
    public GameObject topBorder;
    public GameObject bottomBorder;

#endregion
    void OnEnable()
    {
        // Focuses graphics whenever the menu is enabled again. On the next frame, Update reselects
        // the button for the current buttonState.
        graphicsButton.GetComponent<Button>().Select();
    }

	void Start () 
	{
        controller = GameController.controller;
        menuManager = MenuManager.menuManager;

        originalPosition = graphicsButton.transform.position;

		// Keeps the last child in child order that carries an Animation. Here selectCog is
		// assigned from outside rather than found.
		foreach (Transform child in this.transform)
		{
			if (child.GetComponent<Animation>() != null)
			{
				anim = child.GetComponent<Animation>();
			}	
		}
	}

    private void scrollingBorders()
    {   
        if(scroll) {
            topBorder.GetComponent<Renderer>().material.mainTextureOffset += new Vector2(speedTop, 0f);
            bottomBorder.GetComponent<Renderer>().material.mainTextureOffset += new Vector2(speedBottom, 0f);
        }
    }

	IEnumerator changeState(float state)
	{
		// Unlike the main menu, no images cross-fade here; only the cog spin and the border scroll
		// run during the wait.
		spinCog = true;
        scroll = true;

        yield return new WaitForSeconds(0.25f);

		scroll = false;
		buttonState = state;
		spinCog = false;
	}


	bool posCheck(GameObject button)
	{
		return (button.transform.position.x < originalPosition.x + 10 
		        && button.transform.position.x > originalPosition.x - 10 
		        && button.transform.position.y < originalPosition.y + 10 
		        && button.transform.position.y > originalPosition.y - 10);
	}

	void buttonHandler()
	{
		// An arrow shows only where a neighbour exists: left is hidden on controls and right is
		// hidden on credits.
		if(buttonState == 0)
		{
			controlsButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = false;
		}

		else if(buttonState == 1)
		{
			graphicsButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = true;
		}
		
		else if(buttonState == 2)
		{
			audioButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = true;
		}
		
		else if(buttonState == 3)
		{
			creditsButton.GetComponent<Button>().Select();
			right.enabled = false;
			left.enabled = true;
		}
	}

	void FixedUpdate()
	{
		// Any of players 1 to 4 can move the selection, but only an axis value of exactly -1 or 1
		// counts.
		for(int i = 1; i <= 4; i++){
			float v = Input.GetAxis("Vertical_P" + i);
			float h = Input.GetAxis("Horizontal_P" + i);
			
			if (!spinCog)
			{
				// Up or left moves toward controls. The continue stops this player from also
				// firing the down/right branch, which is already past the spinCog check.
				if(v == 1 || h == -1)
				{
					if(buttonState != 0)
					{
                        speedTop = -0.005f;
                        speedBottom = 0.005f;

						StopCoroutine("changeState");
						StartCoroutine(changeState(buttonState - 1));
						direction = -1;
						continue;
					}
				}
				
				if(v == -1 || h == 1)
				{
					// The bound of 3 makes credits the last entry.
					if(buttonState != 3)
					{
                        speedTop = 0.005f;
                        speedBottom = -0.005f;

						StopCoroutine("changeState");
						StartCoroutine(changeState(buttonState + 1));
						direction = 1;
					}
				}
			}
		}

	}

	void Update()
	{
		if (spinCog)
		{
			selectCog.Rotate(0, 0, direction * Time.deltaTime * 200);
			
			foreach (Transform child in selectCog)
			{
				child.Rotate(0, 0, -direction * Time.deltaTime * 200);
			}
		}

        buttonHandler();
        scrollingBorders();

        // Any player's B button returns to the main menu, except during a transition.
        for (int i = 1; i <= 4; i++)
        {
            if (Input.GetButtonDown("B_P"+ i) && !spinCog)
            {
                menuManager.returnToMainMenu();
            }
        }

        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
	}

    /// <summary>
    /// Toggles the controls, graphics and audio buttons; the credits button is left as it is.
    /// </summary>
    public void setButton(bool state)
    {
        controlsButton.SetActive(state);
        graphicsButton.SetActive(state);
        audioButton.SetActive(state);
    }

    public void loadGraphics()
    {
        if(!spinCog)
        {
            graphicsWindow.SetActive(true);
            audioWindow.SetActive(false);
            controlsWindow.SetActive(false);

            // Disabling the Options component stops its Update and FixedUpdate. The menu then
            // stops reselecting buttons and reading axes while a window is open.
            GetComponent<Options>().enabled = false;
            GetComponent<ButtonSelect>().enabled = false;

            setButton(false);
        }
    }

    public void loadControls()
    {
        if(!spinCog)
        {
            graphicsWindow.SetActive(false);
            audioWindow.SetActive(false);
            controlsWindow.SetActive(true);

            GetComponent<Options>().enabled = false;
            GetComponent<ButtonSelect>().enabled = false;

            setButton(false);
        }
    }

    public void loadAudio()
    {
        if(!spinCog)
        {
            graphicsWindow.SetActive(false);
            audioWindow.SetActive(true);
            controlsWindow.SetActive(false);

            GetComponent<Options>().enabled = false;
            GetComponent<ButtonSelect>().enabled = false;

            setButton(false);
        }
    }

    public void loadCredits()
    {
        // Loads the separate Credits scene instead of opening a window in this one.
        if(!spinCog)
        Application.LoadLevel("Credits");
    }
}
