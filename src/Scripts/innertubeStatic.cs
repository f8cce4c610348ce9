/*
 * Gives a tube a random colour once in Awake by picking any of six slots and shifting every UV by
 * that slot's offset, with no unlock check and no deactivation.
 */
using UnityEngine;
using System.Collections.Generic;

public class innertubeStatic : MonoBehaviour {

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


		mesh.uv = uvsOrig;
		// Integer Random.Range excludes the upper bound, so any of the six slots, 0 to 5, can come
		// up.
		UVidx = Random.Range(0,uvList.Count);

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
	}
}
