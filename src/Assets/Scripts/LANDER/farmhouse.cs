using UnityEngine;

public class farmhouse : MonoBehaviour {

    //reference meshes from inspector
    public Mesh[] meshes;

	/// <summary>
	/// meshes must not be empty. Random.Range(0,0) returns 0, and indexing an empty array throws.
	/// </summary>
	void Awake(){
		// Random int inclusive [min, (max -1)]
    	int randomIndex = Random.Range(0,meshes.Length);

        //get a reference to this object's mesh filter
        GetComponent<MeshFilter>().mesh = meshes[randomIndex];
	}
}
