/*
 * On each enable, places the object at a random local offset of up to 0.25 in x and 0.5 in y.
 */
using UnityEngine;

public class ParticlePosition : MonoBehaviour {

	// Use this for initialization
	void OnEnable() {
		float randomX = Random.Range(-0.25f, 0.25f);
		float randomY = Random.Range(-0.5f, 0.5f);
		this.transform.localPosition = new Vector3(randomX, randomY, 0);
	}
	
}
