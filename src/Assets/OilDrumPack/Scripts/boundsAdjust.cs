/*
 * At Start, scales this object's mesh bounds about their centre by the per-axis multipliers,
 * without changing the geometry. For example, a size of 2 with a multiplier of 1.5 becomes 3.
 */
using UnityEngine;

public class boundsAdjust : MonoBehaviour {
	
	Mesh mesh;
	Bounds bounds;
	public float boundsMultiplyX = 1.0f;
	public float boundsMultiplyY = 1.0f;
	public float boundsMultiplyZ = 1.0f;
	
	void Start () {
		mesh = GetComponent<MeshFilter>().mesh;
		bounds = new Bounds(mesh.bounds.center, new Vector3(mesh.bounds.size.x * boundsMultiplyX, mesh.bounds.size.y * boundsMultiplyY, mesh.bounds.size.z * boundsMultiplyZ));
		mesh.bounds = bounds;
	}

}
