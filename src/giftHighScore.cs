using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Reward crate shown after a high score. It spins until opened, then grants apples or gems at
/// random and swaps the Open button for Continue.
/// </summary>
public class giftHighScore : MonoBehaviour {


	//STATUS
	private UI UIS;

	//OBJS
	public GameObject buttonOpen;
	public GameObject buttonContinue;
	public GameObject giftCrate;
	public GameObject giftCrateObj;
	public GameObject giftGem;
	public ParticleSystem gemParticles;
	public GameObject giftApple;
	public ParticleSystem appleParticles;

	//TXT
	public Text giftTitle;

	//COMPONENTS
	private Animator crateAC;


	//BOOL VARS
	private bool giftTriggered;



	void Start(){

		UIS = UI.uiScript;

		crateAC = giftCrateObj.GetComponent<Animator>();

		//Disable all gifts on Start - Unity Editor literally can't save this step for some reason, so do it manually
		buttonContinue.SetActive(false);
		giftGem.SetActive(false);
		gemParticles.gameObject.SetActive(false);
		giftApple.SetActive(false);
		appleParticles.gameObject.SetActive(false);

	}

	

	void Update () {

		// Scaling by Time.deltaTime turns at 30 degrees per second at any frame rate. The crate
		// stops once paused or opened.
		if(UIS.gamePaused == false && giftTriggered == false){
			giftCrate.transform.Rotate(0, 30f * Time.deltaTime, 0);
		}

	}//update



	public void openGiftCrate(){

		crateAC.SetBool("openRewardCrate", true);
		// Stops the spin in Update. Below, Range(1, 3) returns 1 or 2, so each reward has even
		// odds.
		giftTriggered = true;

		//50% chance of the reward being gems or apples
		if (UnityEngine.Random.Range(1, 3) == 1) {

			//Apple
			giftApple.SetActive (true);
			appleParticles.gameObject.SetActive (true);
			appleParticles.Play ();

			//award apples
			int theApples = UnityEngine.Random.Range (500, 1001);
			// The int upper bound of Range is exclusive, so this grants 500 to 1000 apples.
			UIS.addAppleScore (theApples);

			//notify player
			giftTitle.text = theApples.ToString () + " Apples!";

			//sfx
			StartCoroutine (playAppleSound ());

		} else {

			//Gems
			giftGem.SetActive (true);
			gemParticles.gameObject.SetActive (true);
			gemParticles.Play ();

			//award gems
			int theGems = UnityEngine.Random.Range (10, 21);
			// Range(10, 21) gives 10 to 20 gems inclusive.
			UIS.addGemScore (theGems);
            UIS.gemCount += theGems;

			//notify player
			giftTitle.text = theGems.ToString () + " Gems!";

			//sfx
			StartCoroutine (playGemSound ());

		}//random odd or even


		//sfx
		audioManager.AM.playSound ("crate");

		//buttons
		buttonOpen.SetActive (false);
		buttonContinue.SetActive (true);


	}//open gift crate




	IEnumerator playGemSound(){
		// The delay lets the item sound follow the crate sound started at the end of
		// openGiftCrate.
		yield return new WaitForSeconds (0.2f);
		audioManager.AM.playSound ("gem");
	}



	IEnumerator playAppleSound(){
		yield return new WaitForSeconds (0.2f);
		audioManager.AM.playSound ("apple");
	}



	public void giftContinue(){
		UIS.closeHighScoreGift ();
	}



}//class
