/*
 * Recolours the wheelbarrow the same way as the umbrella: the cached original UVs are restored, a
 * colour name picks one of six u offsets 0.0625 apart, and every UV is shifted by it before the
 * object is deactivated. "random" chooses among colours whose wheels_unlocked_ pref is 1, falling
 * back to yellow, slot 0, when none are.
 */
using UnityEngine;
using System.Collections.Generic;

public class wheelbarrow : MonoBehaviour {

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

	public void colorWheelbarrow(string theWheels)
	{

		// Restoring first makes repeated calls absolute: "red" twice still shifts u by 0.125, not
		// 0.25.
		mesh.uv = uvsOrig;

		if (theWheels == "yellow") {UVidx = 0;}
		if (theWheels == "purple") {UVidx = 1;}
		if (theWheels == "red") {UVidx = 2;}
		if (theWheels == "blue") {UVidx = 3;}
		if (theWheels == "green") {UVidx = 4;}
		if (theWheels == "grey") {UVidx = 5;}
		if (theWheels == "random") {

			List<int> randomColorList = new List<int>();
			if (PlayerPrefs.HasKey("wheels_unlocked_yellow") && PlayerPrefs.GetInt("wheels_unlocked_yellow") == 1) {randomColorList.Add(0);}
			if (PlayerPrefs.HasKey("wheels_unlocked_purple") && PlayerPrefs.GetInt("wheels_unlocked_purple") == 1) {randomColorList.Add(1);}
			if (PlayerPrefs.HasKey("wheels_unlocked_red") && PlayerPrefs.GetInt("wheels_unlocked_red") == 1) {randomColorList.Add(2);}
			if (PlayerPrefs.HasKey("wheels_unlocked_blue") && PlayerPrefs.GetInt("wheels_unlocked_blue") == 1) {randomColorList.Add(3);}
			if (PlayerPrefs.HasKey("wheels_unlocked_green") && PlayerPrefs.GetInt("wheels_unlocked_green") == 1) {randomColorList.Add(4);}
			if (PlayerPrefs.HasKey("wheels_unlocked_grey") && PlayerPrefs.GetInt("wheels_unlocked_grey") == 1) {randomColorList.Add(5);}

			// The int Random.Range excludes its upper bound, so any listed slot can come up and
			// the index never runs past the list.
			if (randomColorList.Count > 0) {UVidx = randomColorList[Random.Range(0,randomColorList.Count)];}
			else {UVidx = 0;}
		}


		xOffset = uvList[UVidx].x;
		yOffset = uvList[UVidx].y;

		uvsNew = mesh.uv;

		for (int i=0; i<vertLength; i++)
		{
			uvsNew[i].x += xOffset;
			// All six y offsets are 0, so this line changes nothing for the slots shown.
			uvsNew[i].y -= yOffset;
		}

		mesh.uv = uvsNew;

		uvsNew = null;
		this.gameObject.SetActive(false);
	}
}
