/*
 * Marker that, once started, takes a chicken from the shared pool and gives it the marker's
 * position and rotation. It copies the four flags onto the chicken component, then activates the
 * chicken and deactivates itself.
 */
using UnityEngine;

//--	poolGenChicken.cs							--//
//--	April 22, 2018								--//
//--	Creates an chicken from the object pool.	--//

public class poolGenChicken : MonoBehaviour {
	objectPool OP;
	public bool chickenOnPost;
	public bool canKillSheep;
	public bool randomRotate;
	public bool playSoundFX;

	GameObject theChicken;

	//--------------//
	void Awake(){
		OP = objectPool.objectPoolScript;
	}

	//--------------//
	void Start () {
		theChicken = OP.genChicken ();
		theChicken.transform.position = transform.position;
		theChicken.transform.rotation = transform.rotation;

		chicken tmp = theChicken.GetComponent<chicken> ();
		// Both branches write the flag, so each of the four replaces whatever value the chicken
		// already held.
		if (chickenOnPost) {
			tmp.chickenOnPost = true;
		} else {
			tmp.chickenOnPost = false;
		}

		if (canKillSheep) {
			tmp.canKillSheep = true;
		} else {
			tmp.canKillSheep = false;
		}

		if (randomRotate) {
			tmp.randomRotate = true;
		} else {
			tmp.randomRotate = false;
		}

		if (playSoundFX) {
			tmp.playSoundFX = true;
		} else {
			tmp.playSoundFX = false;
		}

		// The chicken is only switched on after all four flags are copied.
		theChicken.SetActive (true);
		gameObject.SetActive (false);
	}
}
