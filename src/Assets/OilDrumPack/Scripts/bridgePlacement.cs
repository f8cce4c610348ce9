/*
 * Each time it is enabled, moves this bridge to one of three lanes at local z -6.899. It puts the
 * sign on the right or the left at x ±2.5, turned 210 or -210 degrees about y.
 */
using UnityEngine;

public class bridgePlacement : MonoBehaviour {

	public GameObject sign;
	Vector3 bridgeLoc;
	Vector3 bridgeRot;
	Vector3 signLoc;
	Vector3 signRot;

	void OnEnable(){
		// Integer range 1 to 3 picks the lane. The sign switch below uses 1 to 2.
		switch(Random.Range(1,4)){
		case 1:
			bridgeLoc = new Vector3(-1.5f, 0.0f, -6.899f);
			break;
		case 2:
			bridgeLoc = new Vector3(0.0f, 0.0f, -6.899f);
			break;
		case 3:
			bridgeLoc = new Vector3(1.5f, 0.0f, -6.899f);
			break;
		}

		switch(Random.Range(1,3)){
		case 1:
			signLoc = new Vector3(2.5f, 0.0f, -1.5f);
			signRot = new Vector3(0, 210f, 0);
			break;
		case 2:
			signLoc = new Vector3(-2.5f, 0.0f, -1.5f);
			signRot = new Vector3(0, -210f, 0);
			break;
		}


		transform.localPosition = bridgeLoc;
		sign.transform.localPosition = signLoc;
		sign.transform.localEulerAngles = signRot;
	}
}
