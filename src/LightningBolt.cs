using UnityEngine;

public class LightningBolt : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Material mat = GetComponent<Renderer>().material;
		// Each instance gets its own random seed in 0 to 500, so several bolts on screen do not
		// animate in step.
		mat.SetFloat("_StartSeed", Random.value * 500);
        GetComponent<Renderer>().material = mat;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
