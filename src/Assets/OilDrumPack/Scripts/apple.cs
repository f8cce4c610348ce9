/*
 * Drives a collectible apple that deactivates rather than being destroyed, so the same object can
 * be enabled again. On each enable it randomizes its look: shadow height, yaw, and a bob or bounce
 * animation. Every frame it tracks the Player-tagged object, turns its collider on within 5 units,
 * and drifts toward the player while the magnet pickup is active. It recycles itself through
 * resetApple once it is more than 5 units behind. On first contact it scores, plays a sound and
 * spawns a star through the object pool. Because OnEnable reads InWater, doesBounce and hasShadow,
 * these must be set before the apple is activated.
 */
using UnityEngine;

public class apple : MonoBehaviour {

	UI UIS;
	objectPool OP;
	
	public GameObject appleObj;
	public GameObject appleParent;
	public GameObject appleShadow;
	
	public bool doesBounce;
	public bool InWater;
	public bool hasShadow;

	Animator appleMC;
	bool appleSprung;
	GameObject sheep;
	CapsuleCollider capsuleCollider;
	bool shadowRemoved;
	bool doAnimate;
	Vector3 shadowPOS;

	Vector3 appleObjOrigPOS;
	Vector3 shadowOrigPOS;

	void Awake(){
		UIS = UI.uiScript;
		OP = objectPool.objectPoolScript;
		appleMC = appleObj.GetComponent<Animator>();
		capsuleCollider = GetComponent<CapsuleCollider>();

		// resetApple puts appleObj back at its parent's origin, not at the local position it was
		// authored with.
		appleObjOrigPOS = Vector3.zero;
		shadowOrigPOS = appleShadow.transform.localPosition;
	}
	
	void OnEnable(){
		appleObj.SetActive(true);

		//if in water - don't allow to bounce
		if(InWater){
			doesBounce = false;
		}

		if(!hasShadow){
			if(appleShadow != null) appleShadow.SetActive(false);
		}else{
			//offset shadow for in water items (child of appleParent).
			if(InWater){
				shadowPOS = appleShadow.transform.localPosition;
				shadowPOS.y = 0.006f;
				appleShadow.transform.localPosition = shadowPOS;
			}else{
				// Land shadows are pinned in world space at y = 0.01, so they stay just above the
				// ground whatever the apple's height.
				shadowPOS = appleShadow.transform.position;
				shadowPOS.y = 0.01f;
				appleShadow.transform.position = shadowPOS;
			}
			
			appleShadow.SetActive(true);
		}

		// Needs an active object tagged Player, because Update dereferences it every frame.
		sheep = GameObject.FindGameObjectWithTag("Player");
		// The collider stays off until Update finds the player within 5 units.
		capsuleCollider.enabled = false;

		//random apple rotation
		Vector3 appleParentRot = appleParent.transform.eulerAngles;
		appleParentRot.y = Random.Range(0.0f, 360.0f);
		appleParent.transform.eulerAngles = appleParentRot;		
		
		//Random apple bob for in water items
		if(InWater){
			doAnimate = true;
			
			Vector3 pos = transform.position;
			// Floating apples are flattened to world y = 0 before the bob animation starts.
			pos.y = 0.0f;
			transform.position = pos;
			Invoke("bobApple", Random.Range(0.1f, 2.0f));
		}else{
			//apple bounce
			if(Random.Range(1,3) == 1 && doesBounce){
				doAnimate = true;
				Invoke("spinApple", Random.Range(0.1f, 5.0f));
			}else{
				// Apples that do not animate disable their Animator. Update turns it back on only
				// when doAnimate is set.
				appleMC.enabled = false;
			}
		}

		
	}
	
	private void bobApple(){
		appleMC.SetBool("bob", true);
	}	
	
	private void spinApple(){
		appleMC.SetBool("spin", true);
	}
	
	void Update () {
		// While paused, the Animator is switched off each frame and all movement is skipped. On
		// the next unpaused frame it is re-enabled only for animating apples.
		if(UIS.gamePaused){
			appleMC.enabled = false;
			return;
		}
		if(doAnimate && !appleMC.enabled)appleMC.enabled = true;

		// Recycles the apple once it is more than 5 units behind the player in z. For example, an
		// apple at z 10 with the player at z 15.5 is recycled.
		if(transform.position.z+5.0f < sheep.transform.position.z){
			resetApple();
		}

		//capsule collider enabler - speed up collision detection
		float distanceToSheep = Vector3.Distance(sheep.transform.position, transform.position);
		if(distanceToSheep < 5.0f){
			capsuleCollider.enabled = true;
		}

		//magnet pick up
		if(UIS.magnetPickUpIsActive && !appleSprung && distanceToSheep < 4.0f){
			//remove shadow once
			if(!shadowRemoved){
				shadowRemoved = true;
				if(appleShadow != null) appleShadow.SetActive(false);
			}
			transform.position = Vector3.MoveTowards(transform.position, sheep.transform.position, (20.0f * Time.deltaTime));	
		}

	}
	
	void resetApple(){
		// All flags are cleared to false, so whoever reactivates the apple must set InWater,
		// doesBounce and hasShadow again if it wants them.
		gameObject.SetActive(false);

		doesBounce = false;
		InWater = false;
		hasShadow = false;
		appleSprung = false;
		shadowRemoved = false;
		doAnimate = false;
		capsuleCollider.enabled = false;
		appleMC.SetBool("spin", false);
		appleMC.SetBool("bob", false);
		appleObj.transform.localPosition = appleObjOrigPOS;
		appleShadow.transform.localPosition = shadowOrigPOS;
		appleObj.transform.rotation = Quaternion.identity;
		appleShadow.transform.rotation = Quaternion.identity;
		appleParent.transform.rotation = Quaternion.identity;
		//reset scale - set by magnetPickup
		appleObj.transform.localScale = Vector3.one;
	}	
	
	void OnTriggerEnter(Collider other) {
		
		int theApplePlusScore = 1;

		// appleSprung stops a repeated trigger from scoring twice. Only resetApple clears it.
		if(!appleSprung){
			if(other.gameObject.tag == "Player"){
				appleSprung = true;

				audioManager.AM.playSound("apple");

				//if apple x2 pickup then apple is worth double points
				if(UIS.appleX2PickUpIsActive) theApplePlusScore *= 2;
				UIS.addAppleScore(theApplePlusScore);

				OP.genStar(transform.position);

				// Only the visuals are hidden. The root stays active until it falls behind the
				// player and resetApple runs.
				appleObj.SetActive(false);
				appleShadow.SetActive(false);
			}
		}

	}

}
