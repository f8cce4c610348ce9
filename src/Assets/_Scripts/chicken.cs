using UnityEngine;

/// <summary>
/// A chicken that is reused by deactivating and resetting it. The spawner's flags are read in
/// OnEnable, so they must be set before the object is activated.
/// </summary>
public class chicken : MonoBehaviour {

	public GameObject		chickenObj;
	public GameObject		chickenShadow;
	public bool				canKillSheep;
	public bool				randomRotate;
	public bool 			chickenOnPost;
	public bool 			playSoundFX;

	private bool 			chickenJumped;
	private UI				UIS;
	private Animator		chickenMC;
	private float			disToSheep;
	private GameObject		sheep;
	private CapsuleCollider	capsuleCollider;
	private Vector3			chickenObjOrigPOS;
	private Vector3			shadowOrigPOS;
	private Quaternion		chickenObjOrigROT;
	private Quaternion		shadowOrigROT;
	private AudioSource 	AS_chicken;

	void Awake () {
		UIS = UI.uiScript;
		chickenMC = GetComponent <Animator>();
		capsuleCollider = GetComponent <CapsuleCollider>();				// get the collider
		sheep = GameObject.FindGameObjectWithTag ("Player");									// stores a reference to the sheep
		AS_chicken = GetComponent<AudioSource>();	

		chickenObjOrigPOS = chickenObj.transform.localPosition;			// store this chickens original position
		shadowOrigPOS = chickenShadow.transform.localPosition;			// store the position of the shadow so we can move it
		chickenObjOrigROT = chickenObj.transform.localRotation;			// store this chickens original rotation
		shadowOrigROT = chickenShadow.transform.localRotation;			// store the rotation of the shadow so we can move it


	}

	/// <summary>
	/// Runs on every reactivation. With canKillSheep false, both the collider and destroyTrigger
	/// are off, so the chicken is harmless scenery.
	/// </summary>
	void OnEnable() {
		// set whether the chicken kills or not, based on what is spawning them
		if (canKillSheep == false) {
			capsuleCollider.enabled = false;
			GetComponent<destroyTrigger>().enabled = false;
		}
		else {
			capsuleCollider.enabled = true;
			GetComponent<destroyTrigger>().enabled = true;
		}

		// Uniform scale between 0.7 and 1.1.
		float scaleRando = Random.Range (0.7f, 1.1f);
			
		transform.localScale = new Vector3(scaleRando, scaleRando, scaleRando);			// make the chickens vary in size for a more organic look

		if (randomRotate) {
			Vector3 thisEulerAngle = transform.eulerAngles;
			thisEulerAngle.y = Random.Range (0, 360.0f);
			transform.eulerAngles = thisEulerAngle;
			
		}

    if (chickenOnPost) {
			chickenMC.SetFloat("startOffset", Random.Range (0.0f, 1.0f));
			chickenMC.SetBool("chickenPostIdle", true);
   	}
    else {
			chickenMC.SetBool("chickenPostIdle", false);
			chickenMC.SetFloat("idleOffset", Random.Range (0.0f, 1.0f));
	  }

	}

	void Update () {
		// Disabling the Animator freezes the chicken while paused. It is re-enabled on the first
		// unpaused frame.
		if (UIS.gamePaused) {
			chickenMC.enabled = false;
			return;
		}
		else if (chickenMC.enabled == false) {
			chickenMC.enabled = true;
		}

		// Once the chicken is more than 5 units behind the sheep along z, it is switched off and
		// reset for reuse.
		if ((transform.position.z + 5.0f) < sheep.transform.position.z) {
			resetChickenToDefaults();
		}

		if (chickenOnPost) {
			disToSheep = Vector3.Distance (sheep.transform.position, transform.position);


      // chickenJumped limits each activation to one jump, triggered within 14 units after a random
      // 0 to 1 second delay.
      if (chickenJumped == false && disToSheep < 14.0f) {
				chickenJumped = true;
				Invoke ("startJump", Random.Range (0.0f, 1.0f));

				// A 30% chance of a cluck with varied volume and pitch, skipped when soundStatus
				// is 0.
				if (Random.value < 0.3f && playSoundFX) {
					if (UI.uiScript.soundStatus == 0) {
						return;
					}
					AS_chicken.volume = Random.Range (0.5f, 0.8f);
					AS_chicken.pitch = Random.Range (0.8f, 1.3f);
					AS_chicken.Play();

				}
			}


		}
	}

	/// <summary>
	/// Clears every spawn flag and restores the child transforms, so the next activation starts
	/// from known defaults.
	/// </summary>
	private void resetChickenToDefaults() {
		// turn the chicken off
		gameObject.SetActive(false);
		// reset the variables that make the chicken spawn in certain ways
		canKillSheep = false;
		randomRotate = false;
		chickenOnPost = false;
		chickenJumped = false;
		playSoundFX = false;
		capsuleCollider.enabled = false;
		// make sure the animator is ready for another jump

		chickenMC.SetBool ("chickenPostJump", false);
		chickenMC.SetBool ("chickenPostIdle", true);
		// reset the position, rotation, and size of the chicken and its shadow
		chickenObj.transform.localPosition = chickenObjOrigPOS;
		chickenShadow.transform.localPosition = shadowOrigPOS;
		chickenObj.transform.localRotation = chickenObjOrigROT;
		chickenShadow.transform.localRotation = shadowOrigROT;
		chickenObj.transform.localScale = Vector3.one;


	}

	void startJump() {
		chickenMC.SetBool ("chickenPostJump", true);
	}

	public void resetChicken() {
		chickenMC.SetBool ("chickenPostJump", false);
	}
}
