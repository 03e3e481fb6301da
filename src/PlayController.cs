using UnityEngine;

/// <summary>
/// On the root of each player prefab (tag Player, layer 9). KOH is the hill marker.
/// </summary>
public class PlayController : MonoBehaviour {
	private GameController controller;

	public int playerInt;
	public int team;
	public GameObject KOH;
	public bool Leveling;
	public int scrapCount;
	public int scrapCountLevel2;
	public float maxHealth = 100;
	public float health;

	void Awake() {
		controller = GameController.controller;
		health = maxHealth;
	}

	/// <summary>
	/// The damage also counts on the training panel. At no health the player is knocked out.
	/// </summary>
	public void doDamage(float amount) {
		controller.damage += amount;
		health -= amount;
		if (health <= 0) {
			knockOut();
		}
	}

	/// <summary>
	/// Counts a death and drops the carried scrap. While lives last (always with -1) the player
	/// returns to its spawn point with full health; otherwise it leaves the match.
	/// </summary>
	void knockOut() {
		Debug.Log("Player " + (playerInt + 1) + " knocked out");
		controller.deaths[playerInt]++;
		controller.spawnScrap(gameObject, scrapCount + scrapCountLevel2, false);
		scrapCount = 0;
		scrapCountLevel2 = 0;
		if (controller.numLives == -1 || controller.deaths[playerInt] < controller.numLives) {
			transform.position = GameManager.manager.spawnPoints[playerInt].transform.position;
			health = maxHealth;
		} else {
			controller.PlayersAlive--;
			Destroy(gameObject);
		}
	}
}
