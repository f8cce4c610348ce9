/*
 * At Start, swaps the renderer's second material, index 1, for the one matching
 * UI.uiScript.season, so the renderer needs at least two materials. Other seasons change nothing.
 */
using UnityEngine;

public class seasonalPlatformRockCliffObj : MonoBehaviour {
	UI UIS;

	Renderer platformRenderer;

	public Material winterMat;
	public Material fallMat;
	public Material summerMat;

	//---------------//
	void Start () {
		UIS = UI.uiScript;

		platformRenderer = gameObject.GetComponent<Renderer> ();
		Material[] tmpMats = platformRenderer.materials;

		if (UIS.season == "fall") {
			tmpMats[1] = fallMat;
		} else if (UIS.season == "winter") {
			tmpMats[1] = winterMat;
		} else if (UIS.season == "summer") {
			tmpMats[1] = summerMat;
		}
		platformRenderer.materials = tmpMats;
	}
}
