/*
 * Spins this object about y at 50 degrees per second while the game is not paused.
 */
using UnityEngine;

public class bridge_rotate : MonoBehaviour {

	UI UIS;

	void Awake(){
		UIS = UI.uiScript;
	}
	
	void Update () {
		if(!UIS.gamePaused){
			transform.Rotate(0.0f, 50.0f*Time.deltaTime, 0.0f);
		}
	}
}
