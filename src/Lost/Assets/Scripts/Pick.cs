using UnityEngine;

public class Pick : MonoBehaviour {
	private GameObject MainObj = null;

	// Use this for initialization
	void Start(){
			
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 a = transform.position;
		// Depth forced every frame; any z set elsewhere gets overwritten.
		a.z = -0.48f;
		transform.position = a;

	}
}
