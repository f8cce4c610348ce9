/*
 * Fires a one-time volley of collectibles when the Player-tagged object comes within 10 units.
 * Update sets the launched flag and triggers the chucker animation, followed by a randomly pitched
 * sound. launchProjectiles is public and is not called in this class, so it must be invoked from
 * elsewhere. Its coroutine activates and launches each appleChuckerProjectile 0.15 seconds apart,
 * and the third slot is a 50/50 choice between an apple and the gem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class appleChucker : MonoBehaviour {

	UI UIS;

	public float distanceToSheep;
	
	public GameObject apple1;
	public GameObject apple2;
	public GameObject apple3;
	public GameObject apple4;
	public GameObject apple5;
	public GameObject gem;

	AudioSource AS_chucker;

	GameObject sheep;
	bool projectilesLaunched;
	Animator AC;

	void Awake(){
		UIS = UI.uiScript;
		sheep = GameObject.FindGameObjectWithTag("Player");
		AC = GetComponent<Animator>();

		//reset all projectiles
		apple1.SetActive(false);
		apple2.SetActive(false);
		apple3.SetActive(false);
		apple4.SetActive(false);
		apple5.SetActive(false);
		gem.SetActive(false);

		AS_chucker = GetComponent<AudioSource>();
	}
	
	public void initChucker(){
		AC.SetTrigger("initChucker");

		// The sound starts 0.4 seconds after the animation trigger.
		Invoke("playAudio", 0.4f);
	}

	void playAudio(){
		// Plays only when soundStatus is exactly 1.
		if(UI.uiScript.soundStatus == 1){
			AS_chucker.volume = Random.Range(0.7f, 1.0f);
			AS_chucker.pitch = Random.Range(0.8f, 2.2f);
			AS_chucker.Play();
		}
	}
	
	public void launchProjectiles(){
		StartCoroutine(launchProjectilesCoroutine());
	}

	IEnumerator launchProjectilesCoroutine(){
		apple1.SetActive(true);
		apple1.GetComponent<appleChuckerProjectile>().launchProjectile();
		// Each wait spaces launches 0.15 s apart, so all five go out over 0.6 s.
		yield return new WaitForSeconds(0.15f);

		apple2.SetActive(true);
		apple2.GetComponent<appleChuckerProjectile>().launchProjectile();
		yield return new WaitForSeconds(0.15f);
		
		// Random.value lies in [0,1], so the gem replaces the third apple about half the time.
		if(Random.value < 0.5f){
			apple3.SetActive(true);
			apple3.GetComponent<appleChuckerProjectile>().launchProjectile();
		}else{
			gem.SetActive(true);
			gem.GetComponent<appleChuckerProjectile>().launchProjectile();
		}
		yield return new WaitForSeconds(0.15f);
		
		apple4.SetActive(true);
		apple4.GetComponent<appleChuckerProjectile>().launchProjectile();
		yield return new WaitForSeconds(0.15f);
		
		apple5.SetActive(true);
		apple5.GetComponent<appleChuckerProjectile>().launchProjectile();
	}
	
	void Update () {
		if(!UIS.gamePaused){
			float distance = Vector3.Distance(sheep.transform.position, transform.position);
			// Requiring distance > 0 excludes exact overlap. projectilesLaunched makes this fire
			// only once for the life of this chucker.
			if(distance < 10.0f && distance > 0.0f && !projectilesLaunched){
				projectilesLaunched = true;
				initChucker();
			}
		}
	}

}
