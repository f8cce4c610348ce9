/*
 * Acts as a one-shot power-up. The first Player touch plays a sound, starts the effect in the UI
 * by enum name and duration, animates the pickup and hides its renderer one second later.
 */
using UnityEngine;

public class pickUp : MonoBehaviour {
	
	private UI UIS;
	public PickUpType pickUpType;
	public float pickUpTime;
	private Animator pickUpMC;
	private bool pickUpSprung;
	private Renderer pickupRend;
	
	public enum PickUpType 
	{
		magnet, wheelbarrow, appleX2, umbrella
	}
	
	
	void Awake () 
	{
		UIS = UI.uiScript;
		pickUpMC = GetComponent<Animator>();
		pickupRend = GetComponent<Renderer>();
		pickUpSprung = false;
	}

	void Update()
	{
		// Pausing switches the animator off so the pickup's animation freezes along with the game.
		if (UIS.gamePaused == true)
		{
			pickUpMC.enabled = false;
		}
		else
		{
			pickUpMC.enabled = true;
		}
	}
	
	void OnTriggerEnter(Collider other ) 
	{
		if (pickUpSprung == false)
		{
			if (other.gameObject.tag == "Player")
			{
				pickUpSprung = true;

				audioManager.AM.playSound("pickup");
				UIS.launchPickUp(pickUpType.ToString(),pickUpTime);
				pickUpMC.SetBool("pickUpTaken", true);
				Invoke("disableRenderer",1f);
			}
		}
	}


	void disableRenderer()
	{
		pickupRend.enabled = false;
	}
}
