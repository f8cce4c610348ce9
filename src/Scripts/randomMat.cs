/*
 * At Start, gives this renderer one material picked at random from randomMats, which must not be
 * empty.
 */
using UnityEngine;

//--	randomMat							    --//
//--	Nov 29, 2016								--//
//--	Changes material								--//

public class randomMat : MonoBehaviour
{
	public Material[] randomMats;
	int randomIdx;

	//--------------//
	void Start () {
		randomIdx = Random.Range (0, randomMats.Length);
		gameObject.GetComponent<Renderer> ().material = randomMats [randomIdx];
	}
}
