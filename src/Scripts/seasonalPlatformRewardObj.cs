/*
 * At Start, puts the material for the current UI season into this renderer's first slot and keeps
 * the other slots. An unmatched season leaves all slots as they were.
 */
using UnityEngine;

public class seasonalPlatformRewardObj : MonoBehaviour
{
	UI UIS;

	Renderer platformRenderer;

	public Material winterMat;
	public Material fallMat;
	public Material summerMat;

	//---------------//
	void Start ()
	{
		UIS = UI.uiScript;
		platformRenderer = gameObject.GetComponent<Renderer> ();
		Material[] tmpMats = platformRenderer.materials;

		if (UIS.season == "fall") {
			tmpMats [0] = fallMat;
		} else if (UIS.season == "winter") {
			tmpMats [0] = winterMat;
		} else if (UIS.season == "summer") {
			tmpMats [0] = summerMat;
		}
		// Writing the array back is what applies the change to the renderer.
		platformRenderer.materials = tmpMats;
	}
}
