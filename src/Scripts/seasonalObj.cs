/*
 * In Awake, moves the object sideways to a random lane among those enabled: left (-1.5), center
 * (0) or right (1.5). With none set, the position is untouched.
 */
using System.Collections.Generic;
using UnityEngine;

//--	seasonalObj.cs								--//
//--	June 27, 2017								--//
//--	Changes the look of the seasonal objs.		--//

public class seasonalObj : MonoBehaviour {
	public bool left;
	public bool center;
	public bool right;

	private Vector3 objPOS;
	List<float> pos;

	//---------------//
	void Awake () {
		if (left || center || right) {
			//RANDOM XPOS
			pos = new List<float>();
			if (left) {
				pos.Add (-1.5f);
			}
			if (center) {
				pos.Add (0);
			}
			if (right) {
				pos.Add (1.5f);
			}

			objPOS = transform.position;
			// For example, left and right give [-1.5, 1.5], and Random.Range(0, 2) picks index 0
			// or 1.
			objPOS.x = pos [Random.Range(0, pos.Count)];
			transform.position = objPOS;
		}
	}

	//---------------//
	void colorObject(){
		
	}
}
