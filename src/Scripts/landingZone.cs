/*
 * Places a landing marker at a random spot. The first time the player enters it while holding the
 * umbrella, it throws two gems and counts the landing in the UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class landingZone : MonoBehaviour {	

	private sheepController SC;
	public GameObject gem1;
	public GameObject gem2;
	private bool gemsSprung;

	private Vector3 landingZonePOS;
	private List<Vector3> pos;
	private int randomIdx;

	void Awake()
	{
		// Reads the static controller reference in Awake, so that reference must already be set by
		// then.
		SC = sheepController.sheepControllerScript;

		pos = new List<Vector3>();
		// Nine spots in all: three lanes at x -1.5, 0 and 1.5, each at z 12, 5.5 and -1.
		pos.Add( new Vector3( 0.000f, 0.055f, 12.000f) ); 
		pos.Add( new Vector3( 0.000f, 0.055f,  5.500f) ); 
		pos.Add( new Vector3( 0.000f, 0.055f, -1.000f) ); 

		pos.Add( new Vector3(-1.500f, 0.055f, 12.000f) ); 
		pos.Add( new Vector3(-1.500f, 0.055f,  5.500f) ); 
		pos.Add( new Vector3(-1.500f, 0.055f, -1.000f) ); 

		pos.Add( new Vector3( 1.500f, 0.055f, 12.000f) ); 
		pos.Add( new Vector3( 1.500f, 0.055f,  5.500f) ); 
		pos.Add( new Vector3( 1.500f, 0.055f, -1.000f) ); 
	}

	void Start () 
	{
		gemsSprung = false;	
		randomIdx = Random.Range(0,pos.Count);
		transform.localPosition = pos[randomIdx];
	}


	void OnTriggerEnter(Collider other) 
	{
		if (gemsSprung == false)
		{
			// Without the umbrella the trigger stays armed, so a later entry can still spring it.
			if (SC.hasUmbrella == true)
			{
				if (other.gameObject.tag == "Player")
				{
					gemsSprung = true;
					gem1.GetComponent<gemLandingZone>().gemThrow();
					gem2.GetComponent<gemLandingZone>().gemThrow();
					UI.uiScript.redXsLandedOn++;
				}
			}
		}
	}
}
