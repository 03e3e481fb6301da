/*
 * Drives the pause menu's command-list screens for up to four controllers. Each frame, any
 * player's B button backs out one level: it first closes an open character's move list and
 * restores the character buttons, then it leaves the list for the pause splash. Any player's Pause
 * button closes the list and shows the menu buttons again. loadMoveList opens a character's panel
 * and records it in selected, which the back-out logic reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class pauseScreen : MonoBehaviour {

	public Canvas commandListSplash, pauseSplash;
	public Button commandList;
	public Button[] characterButton;
	public GameObject buttons;
	/// <summary>
	/// Indexed 1 through 4 by character, like characterButton, so element 0 goes unused.
	/// </summary>
	public GameObject[] charCommands;
	private int selected = 1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		for (int i = 1; i <= 4; i++) {
			if(Input.GetButtonDown("B_P"+i)){
				// Checked before buttonHandler closes the panel, so a press that closes a move
				// list does not also leave the command list.
				if(commandListSplash.gameObject.activeSelf && !charCommands[selected].activeSelf){
					commandListSplash.gameObject.SetActive(false);
					pauseSplash.gameObject.SetActive(true);
					commandList.GetComponent<Button>().Select();
				}
				buttonHandler();

			}

			if(commandListSplash.gameObject.activeSelf && Input.GetButtonDown("Pause_P"+i)){
				commandListSplash.gameObject.SetActive(false);
				buttons.SetActive(true);
			}
		}
	}

	void buttonHandler(){
		if(charCommands[1].activeSelf){
			charCommands[1].SetActive(false);
			for(int i = 1; i <= 4; i++){
				if(i != selected){
					characterButton[i].gameObject.SetActive(true);
				}
			}
			characterButton[1].Select();
		}
		
		if(charCommands[2].activeSelf){
			charCommands[2].SetActive(false);
			for(int i = 1; i <= 4; i++){
				if(i != selected){
					characterButton[i].gameObject.SetActive(true);
				}
			}
			characterButton[2].Select();
		}
		
		if(charCommands[3].activeSelf){
			charCommands[3].SetActive(false);
			for(int i = 1; i <= 4; i++){
				if(i != selected){
					characterButton[i].gameObject.SetActive(true);
				}
			}
			characterButton[3].Select();
		}
		
		if(charCommands[4].activeSelf){
			charCommands[4].SetActive(false);
			for(int i = 1; i <= 4; i++){
				if(i != selected){
					characterButton[i].gameObject.SetActive(true);
				}
			}
			characterButton[4].Select();
		}
	}

	//loads the movelist list of the player
	public void loadMoveList(int character){
		charCommands[character].SetActive(true);

		for(int i = 1; i <= 4; i++){
			if(i != character){
				characterButton[i].gameObject.SetActive(false);
			}
		}

		selected = character;
	}
}
