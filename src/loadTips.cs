/*
 * Cycles a loading-screen image through eight tip sprites. It starts at a random tip and advances
 * every tipTime seconds through a coroutine that restarts itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class loadTips : MonoBehaviour {

    //Variables
    public Image toLoad;
    public Sprite[] tipImages;
    private int number;
    public int tipTime;

	void Start () {

        // The integer Range excludes 8, so the starting tip is 0 to 7.
        number = Random.Range(0, 8);
        StartCoroutine(changeTip());
	}
	
	void Update () {
	

	}

    IEnumerator changeTip()
    {
        yield return new WaitForSeconds(tipTime);
        nextTip();
        StartCoroutine(changeTip());
    }

    private void nextTip()
    {
        // Wraps from 7 back to 0, so tipImages needs at least eight entries.
        if(number >= 7)
        {
            number = 0;
        }

        else
        {
            number = number + 1;
        }

        toLoad.sprite = tipImages[number];
    }
}
