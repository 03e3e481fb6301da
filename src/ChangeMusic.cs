/*
 * Plays menuMusic on the AudioSource fetched in Awake whenever scene index 0 finishes loading.
 */
using UnityEngine;

public class ChangeMusic : MonoBehaviour {

	public AudioClip menuMusic;
	public AudioClip factoryMusic;
	private AudioSource source;


	void Awake() {
		source = GetComponent<AudioSource>();
	}

	void OnLevelWasLoaded(int level) {
		if (level == 0) {
			source.clip = menuMusic;
			source.Play ();
		}
	}
}
