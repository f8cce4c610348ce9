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
		cameraAdjusted = false;
	}

	void OnTriggerEnter(Collider other) {
		
		if(!cameraAdjusted){
			cameraAdjusted = true;
			if(other.gameObject.tag == "Player"){
				if(lowerCam){
					CS.lowerCam = true;
				}else{
					CS.lowerCam = false;
				}
			}
		}
	}

}
