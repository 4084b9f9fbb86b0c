using UnityEngine;

public class KeepAtZero : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Pins this object to its parent's origin every frame, overriding any local movement.
		transform.localPosition = new Vector3 (0,0,0);
	}
}
