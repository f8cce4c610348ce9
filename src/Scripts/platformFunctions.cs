/*
 * Watches a platform's position in camera space and, once the platform falls behind the camera,
 * asks the manager for a new one.
 */
using UnityEngine;

public class platformFunctions : MonoBehaviour {



	public bool destroyed;
	public GameObject platformParent;

	private Camera sheepCam;
	private Vector3 camToObject;

	private int platformOffset;

	void Awake () 
	{
		sheepCam = Camera.main;
		destroyed = false;

		if (this.gameObject.name == "start_1")
		{
			platformOffset = 0;
		}
		else
		{
			platformOffset = -18;
		}
	}


	void Start () 
	{
	
	}


	void Update () 
	{
		camToObject = sheepCam.transform.InverseTransformDirection(transform.position - sheepCam.transform.position);
		// z is depth along the camera's forward axis, so a platform 20 units behind gives -20,
		// under the -18 limit ("start_1" uses 0).
		if (camToObject.z < platformOffset)
		{
			if (destroyed == false)
			{
				destroyed = true;
				platformManager.platformManagerScript.createPlatform(platformParent);
			}
		}
	}

}
