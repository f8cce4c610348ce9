/*
 * Gives the pumpkin model a random yaw and this object a random size whose height is never below
 * its width. For example, width 0.9 plus 0.2 gives a scale of (0.9, 1.1, 0.9).
 */
using UnityEngine;

//--	pumpkin.cs									--//
//--	Oct. 23, 2016								--//
//--	Changes the look of the pumpkin.			--//

public class pumpkin : MonoBehaviour {
	public GameObject pumpkinObj;

	//---------------//
	void Awake () {
		Vector3 tmpRotation = pumpkinObj.transform.eulerAngles;
		tmpRotation.y = Random.Range (0f, 360f);
		pumpkinObj.transform.eulerAngles = tmpRotation;

		float tmpWidth = Random.Range(0.7f, 1.3f);
		float tmpHeight = tmpWidth + Random.Range(0f, 0.5f);
		Vector3 tmpScale = new Vector3 (tmpWidth, tmpHeight, tmpWidth);
		transform.localScale = tmpScale;

	}
}
