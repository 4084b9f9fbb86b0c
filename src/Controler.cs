/*
 * Moves the player's CharacterController each frame from forward input and accelerometer steering,
 * adds jumping and gravity, and tilts the body toward the steering. All movement runs only while
 * GUIManager's playGame is set. playerSpeed is taken from the controller's z velocity and read by
 * the gift spawner. The two snowflake emitters are switched on or off at random 60 to 180 s
 * intervals.
 */
using UnityEngine;

public class Controler : MonoBehaviour {

	private static Controler instance;
	public static Controler Instance{
		get{
			return instance;
		}
	}

	public float speed = 600.0f;
	public float maxSpeed;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	public float forwardValue;
	public float steerValue;

	public float tiltAroundZ;
	public float tiltAroundX;

	public float playerSpeed;
	public int playerScore;

	public float snowParticleTimmer;

	public GameObject camera;
	public GameObject giftCollection;
	public bool autoAcceleration;

	public ParticleSystem snowParticles;
	public ParticleEmitter snowFlakeParticles1;
	public ParticleEmitter snowFlakeParticles2;
	public bool particlesEnable;

	public CharacterController gamePlayer;
	
	void Awake(){
		instance = this;
	}

    // Use this for initialization
    void Start () {

		playerScore = 0;
		snowParticles.enableEmission = false;

		snowParticleTimmer = Random.Range (60.0f, 180.0f);
		particlesEnable = true;

    }

	public void BoostOnTap(){

		// Speed is checked before the 200 is added, so one tap can take it up to 200 past
		// maxSpeed.
		if (speed <= maxSpeed) {
			speed += 200.0f;
		}

		SantaAnimations.Instance.BoostAnimation ();
	}

 // Update is called once per frame
    void Update() {

		// Keeps x between 250 and 770 before any movement.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, 250, 770), transform.position.y, transform.position.z);

		if (snowParticleTimmer > 0.0f) {
			snowParticleTimmer -= Time.deltaTime;
		}

		if (snowParticleTimmer <= 0) {

			if (particlesEnable == true) {
				snowFlakeParticles1.emit = false;
				snowFlakeParticles2.emit = false;
				particlesEnable = false;
			} else {
				snowFlakeParticles1.emit = true;
				snowFlakeParticles2.emit = true;
				particlesEnable = true;
			}
			snowParticleTimmer = Random.Range (60.0f, 180.0f);
		}

		if (GUIManager.Instance.playGame == true) {

			CharacterController player = GetComponent<CharacterController> ();

			if (player.isGrounded) {

				if(autoAcceleration == true){
					forwardValue = 1.0f;
				}else{
				forwardValue = Mathf.Clamp (Input.GetAxis ("Vertical"), 0, 1); //Touch
					}

				steerValue = Input.acceleration.x; //Accelerometer
			
				moveDirection = new Vector3 (steerValue, 0, forwardValue); //touch
			
				// Input becomes world-space relative to the player's facing, then scales by speed,
				// so steering and forward motion both grow with speed.
				moveDirection = transform.TransformDirection (moveDirection);

				moveDirection *= speed; 
			

				if (Input.GetButton ("Jump")) {
					moveDirection.y = jumpSpeed;
				}

				if (Input.GetKeyDown (KeyCode.UpArrow)) {
					BoostOnTap ();
				}

				// Speed decays by 5 per grounded frame while it is at least 500, so it settles at
				// 495; for example, 600 reaches 500 after 20 frames and 495 on the next.
				if (speed >= 500) {
					speed -= 5.0f;
				}

				tiltAroundZ = steerValue * 30;
				tiltAroundX = forwardValue * 1;
				Quaternion target = Quaternion.Euler (tiltAroundX, 0, tiltAroundZ);
			
				transform.rotation = Quaternion.Slerp (transform.rotation, target, Time.deltaTime * 2.0f);

			}



			// moveDirection is rebuilt only when grounded, so while airborne the earlier
			// horizontal motion is kept and gravity keeps building on y.
			moveDirection.y -= gravity * Time.deltaTime;
			player.Move(moveDirection * Time.deltaTime);

			playerSpeed = gamePlayer.velocity.z;

			// The snow trail shows only when grounded and moving forward faster than 10.
			if (gamePlayer.isGrounded && playerSpeed > 10.0f) {

				snowParticles.enableEmission = true;


			} else {
				snowParticles.enableEmission = false;
			}

		}
    }
}
