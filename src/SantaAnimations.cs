using UnityEngine;

public class SantaAnimations : MonoBehaviour {

	private static SantaAnimations instance;
	public static SantaAnimations Instance{
		get{
			return instance;
		}
	}



	private Animator santaAnimation;

	void Awake(){
		instance = this;
	}
	void Start () {

		santaAnimation = GetComponent<Animator>();
	
	}

	public  void BoostAnimation(){
		
		santaAnimation.SetInteger ("Boosting",1);
		// Invoke looks the method up by its name string, so renaming MovingIdleAnimation breaks
		// the reset. Each tap cancels the earlier reset and schedules its own 2 s later.
		CancelInvoke ("MovingIdleAnimation");
		Invoke ("MovingIdleAnimation", 2.0f);
	}

	public void MovingIdleAnimation(){
		santaAnimation.SetInteger ("Boosting",0);

	}

	public void DeathAnimation(){

		santaAnimation.StopPlayback();
		santaAnimation.SetInteger ("Death",1);

	}
	// Update is called once per frame
	void Update () {
	
	}
}
