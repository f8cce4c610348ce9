using UnityEngine;

public class handcarStatic : MonoBehaviour {

	public Mesh[] meshes;

	void Awake(){

		//Pick a random car
		int randomMeshIDX = UnityEngine.Random.Range (0, meshes.Length);
		// The int max of Range is exclusive, so every mesh can be picked. meshes must not be
		// empty.
		GetComponent<MeshFilter> ().mesh = meshes [randomMeshIDX];

	}//awake
}//class
