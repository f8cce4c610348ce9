/*
 * At Start, sets this renderer's material to the one matching UI.uiScript.season. A season other
 * than fall, winter or summer keeps the current material.
 */
using UnityEngine;

public class seasonalPlatformObj : MonoBehaviour {
	UI UIS;

	public Material winterMat;
	public Material fallMat;
	public Material summerMat;

	//---------------//
	void Start () {
		UIS = UI.uiScript;

		if (UIS.season == "fall") {
			gameObject.GetComponent<Renderer> ().material = fallMat;
		} else if (UIS.season == "winter") {
			gameObject.GetComponent<Renderer> ().material = winterMat;
		} else if (UIS.season == "summer") {
			gameObject.GetComponent<Renderer> ().material = summerMat;
		}
	}
}
