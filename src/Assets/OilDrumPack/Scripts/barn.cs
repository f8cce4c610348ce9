/*
 * Randomizes a barn's colour and animates its doors. On wake it picks one of three UV offsets and
 * shifts the texture coordinates of the building and both door meshes by it, so all three show the
 * same variant. Each frame it measures the Player-tagged object's distance to the left door. When
 * doorsCanOpen is set and that distance falls under 10 units, it starts, once, a coroutine that
 * slides both doors in one of three random patterns. The doors stop when the left door's world x
 * passes a fixed limit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class barn : MonoBehaviour {

	UI UIS;
	
	public GameObject barnBuilding;
	public GameObject barnDoorL;
	public GameObject barnDoorR;
	
	//doors movement distance
	float doorsLeft_doorL_X = 0.25f;
	float doorsCenter_doorL_X = -2.0f;
	float doorsRight_doorL_X = -2.4f;
	
	public bool doorsCanOpen;
	GameObject sheep;
	bool doorsOpen;
	
	/// <summary>
	/// UV offsets, one per texture variant. x is added to every UV and y is subtracted.
	/// </summary>
	List<Vector2> uvList;

	void Awake () {
		UIS = UI.uiScript;
		
		sheep = GameObject.FindGameObjectWithTag("Player");
		
		//texture mapping passes
		uvList = new List<Vector2>{new Vector2(0.0f, 0.0f), new Vector2(0.0625f, 0f), new Vector2(0.125f, 0.0f)};
		
		colorObject();
	}
	
	void colorObject(){
		//pick a random uvList index
		int i = Random.Range(0, uvList.Count);
		
		float shiftX = uvList[i].x;
		float shiftY = uvList[i].y;
		
		//change barnBuilding UV on x co-ord
		Mesh mesh = barnBuilding.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		Vector2[] uvs = mesh.uv;
		// Loops over the vertex count, which matches the UV count. For example, picking index 2
		// moves every UV right by 0.125.
		for (int j = 0; j < vertices.Length; j++) {
			uvs[j].x += shiftX;
			uvs[j].y -= shiftY;
		}
		// mesh.uv returns a copy, so the edited array has to be assigned back.
		mesh.uv = uvs;
		
		//change barnDoor_L UV on x co-ord
		Mesh mesh2 = barnDoorL.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices2 = mesh2.vertices;
		Vector2[] uvs2 = mesh2.uv;
		for (int j = 0; j < vertices2.Length; j++) {
			uvs2[j].x += shiftX;
			uvs2[j].y -= shiftY;
		}
		mesh2.uv = uvs2;
		
		//change barnDoor_R UV on x co-ord
		Mesh mesh3 = barnDoorR.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices3 = mesh3.vertices;
		Vector2[] uvs3 = mesh3.uv;
		for (int j = 0; j < vertices3.Length; j++) {
			uvs3[j].x += shiftX;
			uvs3[j].y -= shiftY;
		}
		mesh3.uv = uvs3;
		
		uvs = null;
		uvs2 = null;
		uvs3 = null;
	}

	void Update () {
		//allow doors animate close to player - and once per level
		float distanceToBarn = Vector3.Distance(sheep.transform.position, barnDoorL.transform.position);
		if(doorsCanOpen && distanceToBarn < 10.0f && !doorsOpen){
			doorsOpen = true;
			//random door animation
			switch(Random.Range(1,4)){
			case 1:
				StartCoroutine(animateDoors("left"));
				break;
			case 2:
				StartCoroutine(animateDoors("center"));
				break;
			case 3:
				StartCoroutine(animateDoors("right"));
				break;
			}
		}
	}
	
	IEnumerator animateDoors(string direction){
		bool animationComplete = false;
		float speed = 5.0f;
		
		// While paused the loop only yields, so the doors freeze and later continue from where
		// they stopped.
		while(animationComplete == false){
			if(!UIS.gamePaused){
				if(direction == "left"){
					// Doors move 5 units per second in their local space, but the stop test reads
					// world x. For example, a left door at -1.0 reaches the centre limit of -2.0
					// after 0.2 s.
					barnDoorL.transform.Translate(Vector3.right * (speed*Time.deltaTime));
					barnDoorR.transform.Translate(Vector3.right * (speed*Time.deltaTime));
					if(barnDoorL.transform.position.x >= doorsLeft_doorL_X){
						animationComplete = true;
					}
				}else if(direction == "center"){
					barnDoorL.transform.Translate(Vector3.left * (speed*Time.deltaTime));
					barnDoorR.transform.Translate(Vector3.right * (speed*Time.deltaTime));
					if(barnDoorL.transform.position.x <= doorsCenter_doorL_X){
						animationComplete = true;
					}
				}else if(direction == "right"){
					barnDoorL.transform.Translate(Vector3.left * (speed*Time.deltaTime));
					barnDoorR.transform.Translate(Vector3.left * (speed*Time.deltaTime));
					if(barnDoorL.transform.position.x <= doorsRight_doorL_X){
						animationComplete = true;
					}
				}
			}
			yield return null;
		}
	}
}
