/*
 * Marks the sheep dead the first time the player enters this trigger, unless the wheelbarrow
 * pickup is active and not paused.
 */
using UnityEngine;

public class destroyTrigger : MonoBehaviour {

    private sheepController SC;
    private UI UIS;
    private bool triggered;

    void Start(){
        SC = sheepController.sheepControllerScript;
        UIS = UI.uiScript;
    }

    void OnTriggerEnter (Collider other) {
        if(triggered){
            return;
        }
        if (other.gameObject.tag == "Player") {
            // Set even when the wheelbarrow spares the sheep, so later contacts never kill.
            triggered = true;
            //check if wheelbarrow pickup active
            if(!UIS.wheelbarrowPickUpIsActive || UIS.wheelbarrowPickupPaused){
                SC.sheepDead = true;
            }
        }
    }

}
