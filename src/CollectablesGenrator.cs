/*
 * Spawns a random gift prefab at a random generation point on a timer, but only while the player
 * moves fast enough. The spawner's own z position follows the player at a fixed 5550 units ahead.
 */
using UnityEngine;

public class CollectablesGenrator : MonoBehaviour {

	private static CollectablesGenrator instance;
	public static CollectablesGenrator Instance{
		get{
			return instance;
		}
	}


	public GameObject[] gifts;
	public GameObject[] generationPoint;
	public GameObject player;

	public int giftValue;
	public int pointValue;

	public float  timer;
	// Use this for initialization
	void Awake(){
		instance = this;
	}

	void Start () {
		timer = 0.8f;
	}
	
	// Update is called once per frame
	void Update () {

		transform.position = new Vector3 (transform.position.x,transform.position.y,player.transform.position.z+5550);

		// Spawning pauses while Controler's playerSpeed is 50 or below, and the timer keeps its
		// value meanwhile.
		if (Controler.Instance.playerSpeed > 50) {
			timer -= Time.deltaTime;
			if (timer <= 0) {
				giftValue = Random.Range (0, gifts.Length);
				pointValue = Random.Range (0, generationPoint.Length);

				// Gift indices 19 and 20 always spawn at generationPoint[2].
				if (giftValue == 19 || giftValue == 20) {
				pointValue = 2;
				}

				Instantiate (gifts [giftValue], generationPoint [pointValue].transform.position, Quaternion.identity);

				// The first spawn comes after 0.8 s and each later one after 1.0 s.
				timer = 1.0f;

			}
		} 

	}
}
