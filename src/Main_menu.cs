/*
 * Drives a three-item main menu (0 options, 1 play, 2 quit) from the axes of up to four players.
 * FixedUpdate reads input and starts changeState. changeState sets spinCog for 0.25 s, and during
 * that time Update spins the cog, cross-fades the Visible and Hidden images and scrolls the
 * borders. Only after the wait does changeState commit buttonState. Update reselects the matching
 * UI button every frame from buttonState, so focus follows the committed state rather than raw
 * input.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Main_menu : MonoBehaviour {

    private GameController controller;
    private MenuManager menuManager;

	//Variables
	public Image progressBar;
	public Scrollbar bar;
	public Image Play;
	public Image Options;
	public Image Quit;

    /// <summary>
    /// These are per-frame texture offset steps for the border strips. FixedUpdate overwrites them
    /// with ±0.005, and the sign follows the direction of the move.
    /// </summary>
    public float speedTop = -0.8f;
    public float speedBottom = 0.8f;

    private float startTime;
	private Image Visible;
	private Image Hidden;
	private float loadProgress;
	private float stepSize;
	public GameObject playButton;
	public GameObject optionsButton;
	public GameObject quitButton;
	private Animation anim;
	private Transform selectCog;
	public Text top;
	public Text bottom;
	public Image left;
	public Image right;
	public bool spinCog;
	/// <summary>
	/// Sets which way the cog spins: -1 after a move toward index 0, 1 after a move toward index 2.
	/// </summary>
	private int direction;
	public Vector3 originalPosition;
	/// <summary>
	/// Holds the committed menu index, compared by equality against 0 (options), 1 (play) and 2
	/// (quit).
	/// </summary>
	public float buttonState;
    private bool scroll;
    public GameObject topBorder;
    public GameObject bottomBorder;

	void Start () 
	{
        controller = GameController.controller;
        menuManager = MenuManager.menuManager;
		originalPosition = playButton.transform.position;

		// The child that carries an Animation becomes the cog to spin. If several children carry
		// one, the last in child order wins.
		foreach (Transform child in this.transform)
		{
			if (child.GetComponent<Animation>() != null)
			{
				anim = child.GetComponent<Animation>();
				selectCog = child;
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

		// Picks the image that fades in (Visible) and the one that fades out (Hidden). A move to
		// play hides whichever image was showing before.
		if (state == 0)
		{
			Visible = Options;
			Hidden = Play;
		}
		else if (state == 1)
		{
			if (Visible != Play)
                Hidden = Visible;
			
			Visible = Play;
		}
		else if (state == 2)
		{
			Visible = Quit;
			Hidden = Play;
		}

		// spinCog blocks further input in FixedUpdate and gates the MenuManager button handlers
		// until the wait ends.
		spinCog = true;
		startTime = Time.time;
        scroll = true;

        yield return new WaitForSeconds(0.25f);

		// buttonState changes only after the 0.25 s wait, so buttonHandler keeps the old selection
		// while the animation runs.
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
		if(buttonState == 0)
		{
			optionsButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = false;
		}

		else if(buttonState == 1)
		{
			playButton.GetComponent<Button>().Select();
			right.enabled = true;
			left.enabled = true;
		}
		
		else if(buttonState == 2)
		{
			quitButton.GetComponent<Button>().Select();
			right.enabled = false;
			left.enabled = true;
		}
	}

	void FixedUpdate()
	{
		// Polls players 1 to 4. Only an axis value of exactly -1 or 1 counts as a press, so a
		// partial stick tilt does nothing.
		for(int i = 1; i <= 4; i++){
			float v = Input.GetAxis("Vertical_P" + i);
			float h = Input.GetAxis("Horizontal_P" + i);
			
			if (!spinCog)
			{
				// Up or left steps toward index 0. The continue stops the same player from also
				// firing the down/right branch, because that branch already passed its spinCog
				// check this step.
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
					if(buttonState != 2)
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
			// Turns the cog at 200 degrees per second and counter-rotates its children by the same
			// amount, so the children keep their on-screen angle.
			selectCog.Rotate(0, 0, direction * Time.deltaTime * 200);
			
			foreach (Transform child in selectCog)
			{
				child.Rotate(0, 0, -direction * Time.deltaTime * 200);
			}
			
			// The fade factor reaches 1 at 0.25 s, which matches the wait in changeState. At 0.125
			// s the factor is 0.5 and both images sit halfway between white and clear.
			Visible.color = Color.Lerp(Color.clear, Color.white, (Time.time - startTime) * 4);
			Hidden.color = Color.Lerp(Color.white, Color.clear, (Time.time - startTime) * 4);
		}

        buttonHandler();
        scrollingBorders();

        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
	}

    private IEnumerator displayLoadingScreen()
    {
        progressBar.enabled = true;
        // The bar's width is driven through its x scale, so a progress of 0.5 gives half width.
        progressBar.transform.localScale = new Vector3(loadProgress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
        AsyncOperation async = Application.LoadLevelAsync("CharSelect_menu");

        // Updates the bar once per frame until the scene load reports done.
        while (!async.isDone)
        {
            progressBar.transform.localScale = new Vector3(async.progress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
            yield return null;
        }
    }
}
