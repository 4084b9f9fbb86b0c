using UnityEngine;

public class DeletePreviousSegment : MonoBehaviour {

	public GameObject currentTerrain;
	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter(Collider col){

		// Removes the terrain assigned here once the player passes this trigger.
		if (col.gameObject.tag == "Player") {

			Destroy (currentTerrain);
		}

	}
	// Update is called once per frame
	void Update () {
	
	}
}
