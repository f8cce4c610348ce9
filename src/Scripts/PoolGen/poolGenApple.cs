/*
 * Marker that, once started, takes an apple from the shared pool and moves it to the marker's
 * position with no rotation. It copies the three flags onto the apple's component, then shows the
 * apple and hides itself.
 */
using UnityEngine;

//--	poolGenApple.cs								--//
//--	April 22, 2018								--//
//--	Creates an apple from the object pool.		--//

public class poolGenApple : MonoBehaviour {
	objectPool OP;
	public bool doesBounce;
	public bool hasShadow;
	public bool InWater;

	GameObject theApple;

	//--------------//
	void Awake(){
		OP = objectPool.objectPoolScript;
	}

	//--------------//
	void Start () {
		theApple = OP.genApple ();
		theApple.transform.position = transform.position;
		theApple.transform.rotation = Quaternion.identity;

		apple tmp = theApple.GetComponent<apple> ();

		//SPECIAL APPLE STATUSES
		if (doesBounce) {
			tmp.doesBounce = true;
		} else {
			tmp.doesBounce = false;
		}

		if (hasShadow) {
			tmp.hasShadow = true;
		} else {
			tmp.hasShadow = false;
		}

		if (InWater) {
			tmp.InWater = true;
		} else {
			tmp.InWater = false;
		}

		// The flags are in place before the apple is activated.
		theApple.SetActive (true);
		gameObject.SetActive (false);
	}
}
