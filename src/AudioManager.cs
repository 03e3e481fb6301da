/*
 * Keeps one persistent set of music and effect sources across scenes and picks the music track
 * from the scene name. The first instance becomes the static singleton; on each scene load
 * changeMusic maps the name to a source, and switchMusic stops the track in currentMusic before
 * playing the new one. All effects share efxSource, so a new effect cuts off the one that is
 * playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance = null;
	
	public AudioSource efxSource;
    public AudioSource menuMusic;
    public AudioSource factoryMusic;
	public AudioSource conveyerMusic;
    public AudioSource currentMusic;

    public AudioSource practiceMusic;
    public AudioSource creditsMusic;

	public float lowPitchRange = .95f;
	public float highPitchRange = 1.05f;


	// Use this for initialization
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy (gameObject);
		}
        // Keeps the sources alive across scene loads so music carries on.
        DontDestroyOnLoad(gameObject);
        if (Application.loadedLevelName == "Main_Menu")
        {
            currentMusic = menuMusic;
            if (!currentMusic.isPlaying)
            {
                currentMusic.Play();
            }
        }
	}

    void Start()
    {
        // Runs after Awake and leaves menuMusic, which stopMusic does not list, playing.
        stopMusic();
    }
	
	public void PlaySingle(AudioClip clip)
	{
		efxSource.clip = clip;
        efxSource.Play();
	}

    public void PlaySuperSound(AudioClip clip)
    {
        efxSource.clip = clip;
        efxSource.Play();
    }

    public void stopMusic()
    {
		factoryMusic.Stop();
		conveyerMusic.Stop();
        practiceMusic.Stop();
        creditsMusic.Stop();
    }
    /// <summary>
    /// Keeps currentMusic for unlisted scenes and skips Play if the track already runs, so it does
    /// not restart.
    /// </summary>
    public void playMusic()
    {
        if(Application.loadedLevelName == "Practice")
            currentMusic = practiceMusic;
        if(Application.loadedLevelName == "Factory_final")
            currentMusic = factoryMusic;
		if(Application.loadedLevelName == "converyerBelt")
			currentMusic = conveyerMusic;
        if ((Application.loadedLevelName == "Credits"))
            currentMusic = creditsMusic;

        if (!currentMusic.isPlaying)
        {
            currentMusic.Play();
        }
    }
    void OnLevelWasLoaded(int level)
    {
        changeMusic(Application.loadedLevelName);
    }
    public void changeMusic(string levelName)
    {
        switch(levelName)
        {
            case "Factory_final":
                switchMusic(factoryMusic);
                break;
			case "converyerBelt":
				switchMusic(conveyerMusic);
				break;
            case "ScoreScreen":
                switchMusic(menuMusic);
                break;
            case "Practice":
                switchMusic(practiceMusic);
                break;
            case "menu":
                switchMusic(menuMusic);
                break;
            case "Credits":
                switchMusic(creditsMusic);
                break;

            // Any other name, such as the main menu, gets menu music; a menuMusic that is already
            // playing is left alone.
            default:
                if (currentMusic != menuMusic)
                {
                    switchMusic(menuMusic);
                }
                if(!currentMusic.isPlaying)
                {
                    switchMusic(menuMusic);
                }
                else if (currentMusic.isPlaying && currentMusic != menuMusic)
                {
                    switchMusic(menuMusic);
                }
                break;
        }
    }
    void switchMusic(AudioSource newMusic)
    {
        // The null check covers the first switch, before any track is set.
        if (currentMusic != null && currentMusic.isPlaying)
        {
            currentMusic.Stop();
        }
        currentMusic = newMusic;
        currentMusic.Play();
    }
	public void RandomizeSfx(params AudioClip[] clips)
	{
		// The integer Range excludes the top value, so three clips give index 0, 1 or 2.
		int randomIndex = Random.Range (0, clips.Length);
		float randomPitch = Random.Range (lowPitchRange, highPitchRange);

		efxSource.clip = clips [randomIndex];
		// The pitch stays set, so later PlaySingle effects keep it.
		efxSource.pitch = randomPitch;
		efxSource.Play ();
	}

}
