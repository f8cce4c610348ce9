using UnityEngine;

//--	rockCliff.cs								--//
//--	Oct. 23, 2016								--//
//--	Changes the look of the cliffs.				--//

public class rockCliff : MonoBehaviour {

	//---------------//
	void Start () {
		Vector3 tmpScale = transform.localScale;
		// Only the height varies and replaces the authored y; x and z keep their authored scale.
		tmpScale.y = Random.Range (1f, 1.5f);
		transform.localScale = tmpScale;
	}
}
