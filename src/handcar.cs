using UnityEngine;

/// <summary>
/// Puts the car in one of four lanes and the loot in a lane the car does not use.
/// </summary>
public class handcar : MonoBehaviour {


	public GameObject handcarLoot;
	public Mesh[] meshes;

	private float[] handcarXpos;
	private Vector3 objPOS;
	private float randomX;
	private float lootX;
	private Vector3 lootPOS;



	void Awake(){

		//Pick a random car
		int randomMeshIDX = UnityEngine.Random.Range (0, meshes.Length);
		// meshes needs at least one entry, or this index fails.
		GetComponent<MeshFilter> ().mesh = meshes [randomMeshIDX];


		handcarXpos = new float[4];
		handcarXpos [0] = -1.0f;
		handcarXpos [1] = 1.0f;
		handcarXpos [2] = 2.5f;
		handcarXpos [3] = -2.5f;

		objPOS = transform.position;
		// randomX is copied from the array itself, so the exact float comparisons below always
		// match one branch.
		randomX = handcarXpos [Random.Range (0, handcarXpos.Length)];
		objPOS.x = randomX;
		transform.position = objPOS;


		//Determine where the treasure should be in relation to the car's coordinates.
		if(randomX == -1.0f){
			lootX = 1.5f;
		
		}else if(randomX == 1.0f){
			lootX = -1.5f;

		}else if(randomX == -2.5f){
			// Outer lanes choose between two loot lanes with even odds.
			if(UnityEngine.Random.Range (1, 3) == 1){
				lootX = 0f;

			}else{
				lootX = 1.5f;

			}//one or three

		}else if(randomX == 2.5f){
			if(UnityEngine.Random.Range (1, 3) == 1){
				lootX = 0f;

			}else{
					lootX = -1.5f;

			}//one or three

		}//if randomX corresponds to side of the road


		//Set this position
		lootPOS = handcarLoot.transform.position;
		lootPOS.x = lootX;
		handcarLoot.transform.position = lootPOS;


	}//awake





}//class
