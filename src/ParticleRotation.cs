/*
 * On enable, sets the x scale to 1 divided by the root's x scale times its last child's; for
 * example, -1 and 1 give -1.
 */
using UnityEngine;

public class ParticleRotation : MonoBehaviour {
	
	public float rotationValue = -1;

	// Use this for initialization
	void OnEnable() {
		float scaleX = rotationValue;
		rotationValue = transform.root.localScale.x;
		foreach (Transform child in transform.root) {
			print("child");
			scaleX = child.localScale.x*rotationValue;
			scaleX = 1/scaleX;
		}
		
		
		this.transform.localScale = new Vector3(scaleX, 1, 1);
	}


}
