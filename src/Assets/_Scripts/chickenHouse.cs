/*
 * Assigns a random mesh from meshes to this object on Awake.
 */
using UnityEngine;

public class chickenHouse : MonoBehaviour {

	public Mesh[] meshes;

	void Awake() {
		//set a random skin
		int rand = Random.Range (0, meshes.Length);
		GetComponent <MeshFilter>().mesh = meshes[rand];
	}
}
