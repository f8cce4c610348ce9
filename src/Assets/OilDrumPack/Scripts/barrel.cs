/*
 * Places a barrel in one of three lanes (x of -1.5, 0 or 1.5) on wake. Once the Player-tagged
 * object is within 25 units, the barrel rolls toward negative z at 2 units per second while its
 * mesh spins at 250 degrees per second.
 */
using UnityEngine;

public class barrel : MonoBehaviour {

	UI UIS;

	public float distanceToSheep;
	
	public GameObject barrelObj;

	GameObject sheep;
	Vector3 barrelPOS;
	bool barrelRolling;
	Vector3 startPOS;
	int startPOSidx;
	
	float startX;
	float speed = 250.0f;
	
	void Awake () {
		UIS = UI.uiScript;

		sheep = GameObject.FindGameObjectWithTag("Player");

		startPOSidx = Random.Range(1, 4);
		switch(startPOSidx){
			case 1:
			startX = -1.5f;
			break;
			case 2:
			startX = 0.0f;
			break;
			case 3:
			startX = 1.5f;
			break;
		}
		startPOS = transform.position;
		startPOS.x = startX;
		transform.position = startPOS;
	}
	
	void Start(){
		barrelRolling = false;
	}
	
	void Update () {
		if(!UIS.gamePaused){
			float distance = Vector3.Distance(sheep.transform.position, transform.position);
			if(distance < 25.0f && distance > 0.0f && !barrelRolling){
				barrelRolling = true;
			}

			if(barrelRolling){
				// The barrel moves only while its z is more than 3 units below... ahead of the
				// player's z minus 3; at or inside that point it holds still.
				if(transform.position.z > sheep.transform.position.z - 3.0f){
					barrelPOS = transform.position;
					barrelPOS.z -= 2.0f * Time.deltaTime;
					transform.position = barrelPOS;
					barrelObj.transform.Rotate(0.0f, speed*Time.deltaTime, 0.0f);
				}
			}
		}
	}
}
