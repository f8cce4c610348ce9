/*
 * The first Player entry after each enable copies this trigger's lowerCam value onto the camera
 * script.
 */
using UnityEngine;

public class cameraAdjust : MonoBehaviour {

	CameraMove CS;

	public bool lowerCam;
	public bool raiseCam;
	bool cameraAdjusted;

	void Awake(){
		CS = CameraMove.cameraMoveScript;
	}

	void OnEnable(){
		// Re-arming on enable lets a reused trigger fire again.
		cameraAdjusted = false;
	}

	void OnTriggerEnter(Collider other) {
		
		if(!cameraAdjusted){
			if(other.gameObject.tag == "Player"){
				cameraAdjusted = true;
				if(lowerCam){
					CS.lowerCam = true;
				}else{
					CS.lowerCam = false;
				}
			}
		}
	}

}
