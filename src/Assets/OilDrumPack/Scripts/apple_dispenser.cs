/*
 * Gives this object a random mesh from meshes on wake, so meshes must not be empty.
 */
using UnityEngine;

public class apple_dispenser : MonoBehaviour {
	
	public Mesh[] meshes;
	
	void Awake(){
		int randomMeshSelect = Random.Range(0, meshes.Length);
		GetComponent<MeshFilter>().mesh = meshes[randomMeshSelect];
	}
}
