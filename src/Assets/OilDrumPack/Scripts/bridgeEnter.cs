/*
 * Plays this object's AudioSource at volume 0.9 and pitch 2 the first time the Player-tagged
 * object enters its trigger. When muted, that first entry is still used up, so no sound plays on
 * later entries either.
 */
using UnityEngine;

public class bridgeEnter : MonoBehaviour {

	bool bridgeEnteredTrigger;
	AudioSource AS_bridge;

	void Awake(){
		AS_bridge = GetComponent<AudioSource>();
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player" && !bridgeEnteredTrigger){
			bridgeEnteredTrigger = true;

			//foot on metal - sound
			if(UI.uiScript.soundStatus == 0){
				return;
			}
			
			AS_bridge.volume = 0.9f;
			AS_bridge.pitch = 2.0f;
			AS_bridge.Play();
		}
	}
}
