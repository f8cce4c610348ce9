/*
 * Recolours an inner tube by sliding its mesh UVs along a texture strip. Awake stores the starting
 * UVs. colorInnertube then restores them, maps a colour name to a slot, shifts every UV by that
 * slot's offset and deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class innertube : MonoBehaviour {

	private List<Vector2> uvList;
	private int UVidx;
	private float xOffset;
	private float yOffset;
	private Mesh mesh;

	private Vector2[] uvsNew;
	private Vector2[] uvsOrig;
	private int vertLength;

	void Awake () 
	{
		// These are the slot offsets: each step moves U by 0.0625 and leaves V alone, so green,
		// slot 2, moves U by 0.125.
		uvList = new List<Vector2> { new Vector2(0.000f, 0.000f), 
			new Vector2(0.0625f, 0.000f), 
			new Vector2(0.1250f, 0.000f), 
			new Vector2(0.1875f, 0.000f), 
			new Vector2(0.2500f, 0.000f), 
			new Vector2(0.3125f, 0.000f)  
		};

		mesh = GetComponent<MeshFilter>().mesh;

		vertLength = mesh.vertices.Length;

		uvsOrig = mesh.uv;
	}

	public void colorInnertube(string theToob)
	{

		// Restoring the UVs saved in Awake first keeps offsets from piling up over repeated calls.
		mesh.uv = uvsOrig;

		if (theToob == "blue") {UVidx = 0;}
		if (theToob == "pink") {UVidx = 1;}
		if (theToob == "green") {UVidx = 2;}
		if (theToob == "yellow") {UVidx = 3;}
		if (theToob == "red") {UVidx = 4;}
		if (theToob == "orange") {UVidx = 5;}
		// Picks only among colours flagged 1 in PlayerPrefs, and falls back to slot 0 when none
		// are; a name that matches nothing keeps the previous slot.
		if (theToob == "random") {

			List<int> randomColorList = new List<int>();
			if (PlayerPrefs.HasKey("toob_unlocked_blue") && PlayerPrefs.GetInt("toob_unlocked_blue") == 1) {randomColorList.Add(0);}
			if (PlayerPrefs.HasKey("toob_unlocked_pink") && PlayerPrefs.GetInt("toob_unlocked_pink") == 1) {randomColorList.Add(1);}
			if (PlayerPrefs.HasKey("toob_unlocked_green") && PlayerPrefs.GetInt("toob_unlocked_green") == 1) {randomColorList.Add(2);}
			if (PlayerPrefs.HasKey("toob_unlocked_yellow") && PlayerPrefs.GetInt("toob_unlocked_yellow") == 1) {randomColorList.Add(3);}
			if (PlayerPrefs.HasKey("toob_unlocked_red") && PlayerPrefs.GetInt("toob_unlocked_red") == 1) {randomColorList.Add(4);}
			if (PlayerPrefs.HasKey("toob_unlocked_orange") && PlayerPrefs.GetInt("toob_unlocked_orange") == 1) {randomColorList.Add(5);}

			if (randomColorList.Count > 0) {UVidx = randomColorList[Random.Range(0,randomColorList.Count)];}
			else {UVidx = 0;}
		}


		xOffset = uvList[UVidx].x;
		yOffset = uvList[UVidx].y;

		uvsNew = mesh.uv;

		for (int i=0; i<vertLength; i++)
		{
			uvsNew[i].x += xOffset;
			uvsNew[i].y -= yOffset;
		}

		mesh.uv = uvsNew;

		uvsNew = null;
		this.gameObject.SetActive(false);
	}
}
