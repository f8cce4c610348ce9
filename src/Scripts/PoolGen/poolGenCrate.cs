/*
 * Marker that, once started, takes a crate from the shared pool and places it at the marker with
 * no rotation. It copies six flags onto the crate component, then activates the crate and
 * deactivates itself.
 */
using UnityEngine;

//--	poolGenCrate.cs								--//
//--	April 22, 2018								--//
//--	Creates an crate from the object pool.		--//

public class poolGenCrate : MonoBehaviour {
	objectPool OP;
	public bool inWater;
	public bool throwGem;
	/// <summary>
	/// Unlike the other flags this one starts true, so it is passed on as true unless cleared in
	/// the inspector.
	/// </summary>
	public bool randomRotate = true;
	public bool left;
	public bool center;
	public bool right;

	GameObject theCrate;

	//--------------//
	void Awake(){
		OP = objectPool.objectPoolScript;
	}

	//--------------//
	void Start () {
		theCrate = OP.genCrate ();
		theCrate.transform.position = transform.position;
		theCrate.transform.rotation = Quaternion.identity;

		crate tmp = theCrate.GetComponent<crate> ();

		//SPECIAL CRATE STATUSES
		if (inWater) {
			tmp.inWater = true;
		} else {
			tmp.inWater = false;
		}

		if (throwGem) {
			tmp.throwGem = true;
		} else {
			tmp.throwGem = false;
		}

		if (randomRotate) {
			tmp.randomRotate = true;
		} else {
			tmp.randomRotate = false;
		}

		// left, center and right are copied independently, so more than one may be set at once.
		if (left) {
			tmp.left = true;
		} else {
			tmp.left = false;
		}

		if (center) {
			tmp.center = true;
		} else {
			tmp.center = false;
		}

		if (right) {
			tmp.right = true;
		} else {
			tmp.right = false;
		}

		theCrate.SetActive (true);
		gameObject.SetActive (false);
	}
}
