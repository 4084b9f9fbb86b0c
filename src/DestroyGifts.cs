/*
 * Spins a gift each frame. When the player touches it, it adds 5 to the score through
 * ScoreManager, plays the pickup sound, and attaches to the camera. It then shrinks while moving
 * toward the gift-collection point and destroys itself after 0.5 s. Touching a giftDestroyer
 * removes it at once.
 */
using UnityEngine;

public class DestroyGifts : MonoBehaviour {



	float rotationSpeed;

	public bool giftTriggered;
	public float destroyTimmer;
	// Use this for initialization
	void Start () {

		rotationSpeed = 2.5f;
		destroyTimmer = 0.5f;
		giftTriggered = false;
	
	}

	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "Player") {
			giftTriggered = true;
			ScoreManager.Instance.UpdateScore (5);
			ScoreManager.Instance.GiftCount ();
			ScoreManager.Instance.UpdateScoreOnGamePlay ();
			SoundManager.Instance.GiftCollected ();
			this.transform.parent = Controler.Instance.camera.transform;
		}

		if(col.gameObject.tag == "giftDestroyer"){
			Destroy (gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
	
		transform.Rotate (new Vector3(0, rotationSpeed, 0));

		if (giftTriggered == true) {
			
			// Scale shrinks by 20% every frame, so the shrink speed depends on frame rate.
			transform.localScale *= 0.80f;
			float step = 500 * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, Controler.Instance.giftCollection.transform.position, step);

			destroyTimmer -= Time.deltaTime;
			if (destroyTimmer <= 0) {
				Destroy (gameObject);
			}
		}
	}
}
