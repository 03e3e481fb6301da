/*
 * Sets up a training session by resetting the controller's damage to 0 and its scrap counts to 10
 * and 0, then copies those three values into the UI text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class trainingOptions : MonoBehaviour {

	private GameController controller;

	public Text ScrapL1, ScrapL2, Damage;
	public int ScrapLevel1, ScrapLevel2;

	void Start () {
		controller= GameController.controller;


		controller.damage = 0;
		controller.scrapCount = 10;
		controller.scrapCount2 = 0;
	}
	
	// Update is called once per frame
	void Update () {

		ScrapL1.text = controller.scrapCount.ToString();
		ScrapL2.text = controller.scrapCount2.ToString();
		Damage.text = controller.damage.ToString();
	}
}
