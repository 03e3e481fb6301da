/*
 * Runs the match clock: a start countdown, the main timer, a last-ten-seconds warning with lights,
 * an alarm and a spinning HUD, then the end of the match. Awake reads the match length from
 * GameController, and FixedUpdate drives timerUpdate and the scrolling borders on each physics
 * step. The match ends when time reaches zero or too few players remain; the count field makes the
 * end run once, then loadResults waits and loads the score screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    private GameController controller;
    public static Timer timer;
    public float seconds = 3;
    public float minutes;
    public Light[] lights;
    public Color lightColour;
    private float startTime;
    private int count;
    public Text timerText, gameOver, nearlyOver, startCountdown;
    public Text resultsWinner, resultsPlayers;
    private Color32 barColor;
    public Image clockUI;
    private bool startMatch;
    public GameObject topBorder, bottomBorder;
    public float speedTop = 0.4f;
    public float speedBottom = -0.4f;
    public AudioClip alarm;
    private AudioSource source;
    public Image resultBG;
	// Use this for initialization

    void Awake()
	{
        controller = GameController.controller;
        timer = this;
        minutes = controller.timeMinutes;
        // minutes stays above startTime only until the first rollover, so the opening seconds
        // count down as 3, 2, 1, GO! and a 5-minute match then shows 4:59.
        startTime = controller.timeMinutes - 1;
    }
	void Start ()
    {
        gameOver.enabled = false;
        nearlyOver.enabled = false;
        source = GetComponent<AudioSource>();
        StartCoroutine(wait());
	}
    void OnLevelWasLoaded(int level)
    {
    }
	void FixedUpdate()
	{

        timerUpdate();
        if(gameOver.enabled)
        {
            // Silences the alarm once the game is over.
            source.Stop();
        }
        scrollingBorders();
	}
    void scrollingBorders()
    {
        if (timer.nearlyOver.enabled)
        {
            // During the final warning the borders scroll at 5 instead of 0.4.
            speedTop = 5;
            speedBottom = -5;
        }
        if(startMatch)
        {
            topBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedTop, 0);
            bottomBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * speedBottom, 0);
        }
    }
	public void timerUpdate() {
		// Time
		if (seconds <= 0)//60 seconds has elapsed
		{
			// A rollover sets seconds to 59 and takes away a minute; with no minutes left the
			// clock stays at 0:00, which ends the match below.
			seconds = 59;
			if (minutes >= 1)
			{
				minutes--;
			}
			else
			{
				minutes = 0;
				seconds = 0;
				timerText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
			}
		}
		else
		{
            seconds -= Time.deltaTime;
            if (minutes > startTime)
            {
                timerText.enabled = false;
                startCountdown.text = seconds.ToString("f0");
                if (seconds < 1)
                    startCountdown.text = "GO!";

            }
            else if (minutes <= startTime && seconds <= 59)
            {
                // After the countdown the clock face spins at 50 degrees per second.
                clockUI.transform.Rotate(0f, 0f, 50 * Time.deltaTime);
                timerText.enabled = true;
                startCountdown.enabled = false;
            }
			if (minutes == 0 && seconds <= 10) 
			{
				for (int i = 0; i < lights.Length - 1; i++)
				{
					lights[i].color = lightColour;
					lights[i].intensity = 4;
				}
                timerText.enabled = false;
                nearlyOver.text = seconds.ToString("f0");
                // The alarm plays once, when the warning first shows.
                if (!nearlyOver.enabled)
                {
                    source.PlayOneShot(alarm);
                }
                nearlyOver.enabled = true;
                clockUI.transform.Rotate(0f, 0f, 175 * Time.deltaTime);
                for (int j = 0; j < controller.numPlayers; j++)
                {
                    controller.hudHolder[j].transform.Rotate(0f, 0f, 175 * Time.deltaTime);
                }
			}
		}
		// Rounding matches the f0 format, so 8.6 shows as 1:09 and 9.6 shows as 1:10.
		if (Mathf.Round(seconds) <= 9)//seconds < 10
		{
			timerText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
		}
		else
		{
			timerText.text = minutes.ToString("f0") + ":" + seconds.ToString("f0");
		}
        if (controller.teams)
        {
            if (controller.PlayersAlive == 2)
            {
                GameObject[] temp = GameObject.FindGameObjectsWithTag("Player");
                // Team mode also ends the match when the first two Player-tagged objects share a
                // team.
                if (temp[0].GetComponent<PlayController>().team == temp[1].GetComponent<PlayController>().team && count == 0)
                {
                    gameOver.enabled = true;
                    nearlyOver.enabled = false;
                    controller.afterSuper[2].SetActive(true);
                    count++;
                    StartCoroutine(loadResults());
                }
            }
        }
		// && binds before ||, so this means time out, or one or no players alive.
		if (minutes == 0 && seconds == 0 || controller.PlayersAlive <= 1)//if time runs out in local
		{
            // count stays above zero after the first end, so both end paths start loadResults only
            // once.
            if (count == 0)
            {
                if (controller.PlayersAlive > 1)
                {
                    // On time-out with survivors, each player's scrap from both levels is spawned
                    // and the player is destroyed.
                    GameObject[] temp = GameObject.FindGameObjectsWithTag("Player");
                    foreach (GameObject player in temp)
                    {
                        PlayController playcon = player.GetComponent<PlayController>();
                        controller.spawnScrap(player, playcon.scrapCount + playcon.scrapCountLevel2, false);
                        Destroy(player);
                    }
                }
                gameOver.enabled = true;
                nearlyOver.enabled = false;
                controller.afterSuper[2].SetActive(true);
                count++;
                StartCoroutine(loadResults());
            }
		}
	}
    IEnumerator loadResults()
    {
        Debug.Log("load called");
        // The pause keeps the game-over text visible; loading ScoreScreen makes AudioManager
        // switch to menu music.
        yield return new WaitForSeconds(2);
        controller.afterSuper[2].SetActive(false);
        Application.LoadLevel("ScoreScreen");
        
        Debug.Log("loaded");
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.7f);
        // Border scrolling starts 1.7 seconds after Start.
        startMatch = true;
    }
}
