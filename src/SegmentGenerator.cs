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
		

				// Each new segment spawns where the last one was created. The clone then becomes
				// endPointPosition, so the next one spawns from it.
				endPointPosition = Instantiate (roadSegment,
			                                 endPointPosition.transform.position, 
			                                 Quaternion.identity) as GameObject;

       }
	// Update is called once per frame
	void Update () {

	}
}
