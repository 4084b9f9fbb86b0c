using UnityEngine;

public class ObstacleCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider collision){

		if (collision.gameObject.tag == "Player") {

			// Ends the game and plays the crash sound on every contact with the player.
			GUIManager.Instance.OnGameOver ();

			SoundManager.Instance.SantaCollision ();

		}

		// Obstacles reaching the destroyer are removed.
		if(collision.gameObject.tag == "giftDestroyer"){
			Destroy (gameObject);
		}

	}

	// Update is called once per frame
	void Update () {
	
	}

	}
