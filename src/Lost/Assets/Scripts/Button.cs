/*
 * Stores this object's scene root in a shared static field on start, and logs a message on each
 * click.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	// Use this for initialization

	public static GameObject can;
	void Start () {
		can = transform.root.gameObject;
	}

	public void OnClick(){
		Debug.Log ("Button click!");

	}
	public void SetText(string text){
		foreach (Transform child in gameObject.transform) {
			return;
		}
	}
}
