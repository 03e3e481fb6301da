/*
 * Once damaging is set, flips its 2D trigger on and off each frame for 60 frames while replaying
 * the steam animation, and hurts layer-9 objects the trigger touches.
 */
using UnityEngine;

public class EnvironmentDamage : MonoBehaviour {
	public float damage = 0.5f;
	private int i;
	private bool on;
	public bool damaging;
	public GameObject steam_Damage;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (damaging && i<60)
		{
			i++;
			on = !on;
			steam_Damage.GetComponent<Animator>().SetTrigger("damage");
		}
		else
		{
			// After the run it resets, so setting damaging again starts a new run.
			i = 0;
			damaging = false;
			on = false;
		}
		GetComponent<Collider2D>().enabled = on;
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.layer == 9)
		{
			collision.transform.root.gameObject.GetComponent<PlayController>().doDamage(damage);
		}
	}
}
