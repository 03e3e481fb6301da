/*
 * Serializable holder for the current scene index and number of players.
 */
using UnityEngine;

[System.Serializable]
class GameData {

	public int currentScene;
	public int numPlayers;

}
