using UnityEngine;

public class CamFollow : MonoBehaviour {
public GameObject target;
public float distance;

// Use this for initialization
void Start () {
	
}

// LateUpdate is called after Update each frame
void LateUpdate () {

// Camera x stays within 500–600 and height is fixed at 145, trailing the target by distance on z.
transform.position = new Vector3 (Mathf.Clamp (target.transform.position.x, 500,600), 145, target.transform.position.z - distance);      

    }
}
