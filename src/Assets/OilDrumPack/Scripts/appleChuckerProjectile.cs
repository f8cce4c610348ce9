/*
 * Moves one collectible thrown by appleChucker. After launchProjectile sets the flag, each
 * unpaused frame slides it sideways at 7 units per second. A gem also grows by 0.05 per axis per
 * frame until its x scale reaches 1. Under the magnet pickup it homes toward the Player-tagged
 * object once it has travelled more than 1 unit from its start. On first contact with the player
 * it scores as an apple (doubled under apple x2) or as a gem, spawns the matching star from the
 * object pool and deactivates.
 */
using UnityEngine;

public class appleChuckerProjectile : MonoBehaviour {

	UI UIS;
	objectPool OP;
	
	public bool projectileLaunched;
	public bool shootLeft;
	public bool isGem;

	GameObject sheep;
	Vector3 projectilePOS;
	bool projectileSprung;
	Vector3 startPOS;
	Vector3 projectileScale;

	void Awake(){
		UIS = UI.uiScript;
		OP = objectPool.objectPoolScript;
		
		sheep = GameObject.FindGameObjectWithTag("Player");

		// The random yaw is applied once on wake, not on each launch.
		Vector3 newRot = transform.eulerAngles;
		newRot.y = Random.Range(0.0f, 360.0f);
		transform.eulerAngles = newRot;

		// The start position is captured on wake, and the magnet check measures travel from this
		// point.
		startPOS = transform.position;
	}
	
	public void launchProjectile(){
		projectileLaunched = true;
	}
	
	void Update () {
		if(!UIS.gamePaused && projectileLaunched){
			projectilePOS = transform.position;
			if(shootLeft){
				projectilePOS += Vector3.left * 7.0f * Time.deltaTime;
			}else{
				projectilePOS += Vector3.right * 7.0f * Time.deltaTime;
			}
			
			//increase gem size
			if(isGem){
				projectileScale = transform.localScale;
				// Growth is per frame, not scaled by time. For example, from 0.5 it takes 10
				// frames to reach 1.0, and the last step can overshoot slightly.
				if(projectileScale.x < 1.0f){
					projectileScale.x += 0.05f;
					projectileScale.y += 0.05f;
					projectileScale.z += 0.05f;
					transform.localScale = projectileScale;
				}
			}

			//magnet pick up
			if(UIS.magnetPickUpIsActive){
				// Homing waits until the projectile is more than 1 unit past its start in its
				// throw direction. From then on, MoveTowards replaces the sideways step for that
				// frame.
				if((!shootLeft && transform.position.x-startPOS.x > 1.0f) || (shootLeft && startPOS.x-transform.position.x > 1.0f)){
					projectilePOS = Vector3.MoveTowards(transform.position, sheep.transform.position, (20.0f * Time.deltaTime));	
				}
			}
			
			transform.position = projectilePOS;
		}
	}

	void OnTriggerEnter(Collider other){
		
		int theApplePlusScore = 1;
		
		if(!projectileSprung){
			if(other.gameObject.tag == "Player"){
				projectileSprung = true;
				if(!isGem){
					audioManager.AM.playSound("apple");

					if(UIS.appleX2PickUpIsActive) theApplePlusScore *= 2;
					UIS.addAppleScore(theApplePlusScore);
					
					OP.genStar(transform.position);
				}else{
					audioManager.AM.playSound("gem");
					// A gem passes 1 to addGemScore and also increments gemCount directly.
					UIS.addGemScore(theApplePlusScore);
					UIS.gemCount++;
					OP.genGemStar(transform.position);
				}
				
				gameObject.SetActive(false);
			}
		}
		
	}

}
