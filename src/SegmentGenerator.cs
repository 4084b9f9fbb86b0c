using UnityEngine;

public class SegmentGenerator : MonoBehaviour {

	private static SegmentGenerator instance;

	public static SegmentGenerator Instance{
		get
		{
			return instance;
		}
	}

	public GameObject roadSegment;
	public GameObject currentSegment;
	public GameObject leafSeg;
	public GameObject endPointPosition;


	// Use this for initialization

	void Awake(){
		instance = this;
	}
	void Start () {
		
	}

	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "Player") {
			GenerateNewSegement();
		}

	}

	public void GenerateNewSegement() {
		

				// Each new segment spawns at the end point, and the clone's own EndPoint child
				// becomes the next one, so the road goes on from the end of the last segment.
				currentSegment = Instantiate (roadSegment,
			                                 endPointPosition.transform.position, 
			                                 Quaternion.identity) as GameObject;
				endPointPosition = currentSegment.transform.Find ("EndPoint").gameObject;

       }
	// Update is called once per frame
	void Update () {

	}
}
