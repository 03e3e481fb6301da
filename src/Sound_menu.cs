/*
 * Handles the audio options window. Clicking the music or effects button opens its slider, plays
 * or stops a preview, and sets a flag that keeps B from leaving. The first B closes the slider,
 * and one second later the flag clears. A later B then returns to the options menu by re-enabling
 * Options and ButtonSelect and restoring their buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Sound_menu : MonoBehaviour {

    public GameObject optionsMenu;
    public Button bgButton;
    public Button sfxButton;
    public Slider volumeSetting;
    public Slider sfxSetting;
    public AudioClip bgMusic;
    public AudioClip sfxAudio;

    private AudioSource source;
    private bool clicked;
    private int buttonState;

    /// <summary>
    /// Set while a slider is open and for one second after it closes. B leaves the window only
    /// while this is false.
    /// </summary>
    private bool enabled;
    /// <summary>
    /// buttonState uses 0 for no slider, 1 for the music slider and 2 for the effects slider.
    /// </summary>
    private int bgState = 1;
    private int sfxState = 2;

    void OnEnable()
    {
        bgButton.Select();
    }

    void Start()
    {
        source = GetComponent<AudioSource>();
        clicked = false;
    }

    void Update()
    {
        // The music slider drives the global listener volume every frame, which scales all audio.
        AudioListener.volume = volumeSetting.value;

        // The open slider is reselected every frame so focus stays on it.
        if (buttonState == bgState) {
            volumeSetting.Select ();
        }

        if (buttonState == sfxState) {
            sfxSetting.Select ();
        }

        for (int i = 1; i <= 4; i++) {
            if (Input.GetButtonDown ("B_P"+i)) {

                if (buttonState == bgState) {
                    buttonState = 0;
                    bgButton.Select ();
                }

                if (buttonState == sfxState) {
                    buttonState = 0;
                    sfxButton.Select ();
                }

                volumeSetting.gameObject.SetActive (false);
                sfxSetting.gameObject.SetActive (false);
                StartCoroutine(backButton());
            }
		
            // In the frame that closes a slider the flag is still true, so closing the slider and
            // leaving the window need separate presses.
            if (Input.GetButtonDown("B_P" + i) && !enabled)
            {
                optionsMenu.GetComponent<ButtonSelect>().enabled = true;
                optionsMenu.GetComponent<Options>().enabled = true;
                optionsMenu.GetComponent<Options>().setButton(true);
                this.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator backButton()
    {
        yield return new WaitForSeconds(1);
        enabled = false;
    }

    public void bgAdjust()
    {
        enabled = true;
        volumeSetting.gameObject.SetActive(true);
        sfxSetting.gameObject.SetActive(false);
        buttonState = bgState;
        playBgm();
    }

    public void sfxAdjust()
    {
        enabled = true;
        sfxSetting.gameObject.SetActive(true);
        volumeSetting.gameObject.SetActive(false);
        buttonState = sfxState;
        playSFX();
    }


    private void playBgm()
    {
        // clicked is shared with playSFX, so each click alternates between starting a preview and
        // stopping whatever the source is playing.
        if (!clicked)
        {
            source.PlayOneShot(bgMusic);
            clicked = true;
        }
        else
        {
            source.Stop();
            clicked = false;
        }

    }

    private void playSFX()
    {
        if(!clicked)
        {
            // The effects preview uses the effects slider's current value as its volume scale.
            source.PlayOneShot(sfxAudio, sfxSetting.value);
            clicked = true;
        }
        else
        {
            source.Stop ();
            clicked = false;
        }
    }
}
