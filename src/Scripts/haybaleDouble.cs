/*
 * Randomises a hay bale once in Awake. When the flags are set, it moves the bale to one of three
 * lanes and turns it to one of three yaw angles.
 */
using UnityEngine;

public class haybaleDouble : MonoBehaviour {

	public bool randomPosition;
	public bool randomRotate;
	private int randomRotIDX;
	private float rotateYdelta;
	private Vector3 euler;
	private int randomPosIDX;
	private float positionXdelta;
	private Vector3 objPOS;

	
	void Awake () {
		if (randomPosition == true) {
			// Integer Random.Range excludes its top value, so this yields 1, 2 or 3, one for each
			// case below.
			randomPosIDX = Random.Range(1,4);
			switch (randomPosIDX)
			{
			case 1:
				positionXdelta = -1.5f;break;
			case 2:
				positionXdelta = 0f;break;
			case 3:
				positionXdelta = 1.5f;break;
			}

			objPOS = transform.position;
			objPOS.x = positionXdelta;
			transform.position = objPOS;

		}

		if (randomRotate == true) {
			randomRotIDX = Random.Range(1,4);

			switch (randomRotIDX)
			{
			case 1:
				rotateYdelta = -15f;break;
			case 2:
				rotateYdelta = 0f;break;
			case 3:
				rotateYdelta = 15f;break;
			}

			euler = transform.eulerAngles;
			euler.y = rotateYdelta;
			transform.eulerAngles = euler;
		
		
		}
	}



}
