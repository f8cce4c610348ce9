using UnityEngine;

//--	platformParent.cs							--//
//--	Oct. 22, 2016								--//
//--	Helps find platforms.						--//

public class platformParent : MonoBehaviour {
	/// <summary>
	/// The platform content that platformManager activates once its scene has loaded and been
	/// placed.
	/// </summary>
	public GameObject platform;
}
