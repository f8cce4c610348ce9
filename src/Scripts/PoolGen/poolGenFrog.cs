/*
 * Marker that, once started, takes a frog from the shared pool and gives it the marker's position
 * and rotation. It copies both flags onto the frog component, then activates the frog and
 * deactivates itself.
 */
using UnityEngine;

//--	poolGenFrog.cs								--//
//--	April 22, 2018								--//
//--	Creates an frog from the object pool.		--//

public class poolGenFrog : MonoBehaviour {
	objectPool OP;
	public bool frogOnLilypad;
	public bool randomRotateFrog;

	GameObject theFrog;

	//--------------//
	void Awake(){
		OP = objectPool.objectPoolScript;
	}

	//--------------//
	void Start () {
		theFrog = OP.genFrog ();
		theFrog.transform.position = transform.position;
		theFrog.transform.rotation = transform.rotation;

		frog tmp = theFrog.GetComponent<frog> ();

		//SPECIAL FROG STATUSES
		if (frogOnLilypad) {
			tmp.frogOnLilypad = true;
		} else {
			tmp.frogOnLilypad = false;
		}

		if (randomRotateFrog) {
			tmp.randomRotateFrog = true;
		} else {
			tmp.randomRotateFrog = false;
		}

		// The frog is activated only after its flags are set.
		theFrog.SetActive (true);
		gameObject.SetActive (false);
	}
}
