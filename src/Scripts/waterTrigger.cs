/*
 * Fires once per trigger, on the first Player collider to enter, doing whatever its flags ask:
 * dockEnd requests an aerial jump, enterWater puts the sheep on the innertube with its water loop,
 * and leaveWater takes it out of the water.
 */
using UnityEngine;

public class waterTrigger : MonoBehaviour {

	sheepController SC;

	public bool dockEnd;
	public bool enterWater;
	public bool leaveWater;
	bool waterAdjusted;

	void Awake(){
		SC = sheepController.sheepControllerScript;
	}

	void OnTriggerEnter(Collider other) {

		if(!waterAdjusted){
			if(other.gameObject.tag == "Player"){
				waterAdjusted = true;
				//jump off the dock
				if(dockEnd){
					SC.doAerialJump = true;
				}
				//in the river on the innertube
				if(enterWater){
					SC.sheepOverWater = true;
					// Clears a jump requested by a dock end.
					SC.doAerialJump = false;
					SC.activateInnertube();
					SC.inInnertube = true;
					SC.sheepInnertubeSplash.SetActive(true);
					if(UI.uiScript.wheelbarrowPickUpIsActive){
						UI.uiScript.wheelbarrowPickupPause();
					}
					audioManager.AM.playFXloop("waterLoop");
				}
				//back on land
				if(leaveWater){
					SC.exitWater();
					audioManager.AM.stopFXloop();
				}
			}
		}
	}

}
