/*
 * Counts and destroys the objects that enter its trigger. After 30, it turns on steam damage at
 * both pipes, hands the scrap back split between them through GameController.spawnScrap, and
 * starts counting again.
 */
using UnityEngine;
using System.Collections;

public class steamHazard : MonoBehaviour {
    public GameObject pipe1, pipe2;
    private GameController controller;
    private int scrapCount;
	// Use this for initialization
	void Start ()
    {
        controller = GameController.controller;
        StartCoroutine(steam());
	}
    void OnTriggerEnter2D(Collider2D obj)
    {
        scrapCount++;
        Destroy(obj.gameObject);
    }
    IEnumerator steam()
    {
        while(scrapCount<30)
        {
            yield return null;
        }
        pipe1.GetComponent<EnvironmentDamage>().damaging = true;
        pipe2.GetComponent<EnvironmentDamage>().damaging = true;
        // Each pipe gets an integer half, so 31 counted gives 15 per pipe.
        controller.spawnScrap(pipe1, scrapCount / 2, true);
        controller.spawnScrap(pipe2, scrapCount / 2, true);
        scrapCount = 0;
        StartCoroutine(steam());
    }
}
