/*
 * Deals damage to the PlayController on the root of any layer-9 object that collides with this
 * one.
 */
using UnityEngine;

public class Damage : MonoBehaviour {
	public float damage;

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.layer == 9)
		{
			collision.transform.root.gameObject.GetComponent<PlayController>().doDamage(damage);
		}
	}
}
