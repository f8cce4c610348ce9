/*
 * Builds fixed rings of effect and level objects in Start and hands them out in turn. The effect
 * methods place, scale and trigger the next star, gem star or splash themselves. The crate, apple,
 * chicken and frog methods only return the next object for the caller to set up. Each ring index
 * wraps to zero at its list's count, so an object comes back after as many calls as the ring
 * holds, whether or not it is still in use.
 */
using UnityEngine;
using System.Collections.Generic;

public class objectPool : MonoBehaviour {

	private UI UIS;

	public static objectPool objectPoolScript;
	public GameObject star;
	private GameObject starObj;
	private List<GameObject> starPool;
	private int starPoolIDX;
	private Material starMat;
	private float starScale;

	public GameObject gemStar;
	private GameObject gemStarObj;
	private List<GameObject> gemStarPool;
	private int gemPoolIDX;

	public GameObject frogSplash;
	private GameObject frogSplashObj;
	private List<GameObject> frogSplashPool;
	private int frogWaterPoolIDX;

	public GameObject crate;
	private List<GameObject> cratePool;
	private int cratePoolIDX;
	
	public GameObject apple;
	private List<GameObject> applePool;
	private int applePoolIDX;

	public GameObject chicken;
	private List<GameObject> chickenPool;
	private int chickenPoolIDX;

	public GameObject frog;
	private List<GameObject> frogPool;
	private int frogPoolIDX;

	/// <summary>
	/// Remembers the tint last written to the shared star material, which Start leaves red, so
	/// genStar sets the colour only when it changes.
	/// </summary>
	private string currentStarColor = "red";
	private Color32 starGreen = new Color32( 28,120, 44,255);
	private Color32 starRed   = new Color32(118, 31, 31,255);

	void Awake () 
	{
		objectPoolScript = this;
	}


	void Start()
	{
		// All pools are built here, so the gen methods need Start to have run first, and
		// UI.uiScript must already be set.
		UIS = UI.uiScript;

		starPool = new List<GameObject>();
		for (int i=0; i<4;i++)
		{
			GameObject starObj = Instantiate(star,Vector3.zero, Quaternion.Euler(0f,0f,0f));
			// sharedMaterial is one material for every star, so a tint change here or in genStar
			// recolours all of them at once.
			starMat = starObj.transform.Find("starObj").gameObject.GetComponent<Renderer>().sharedMaterial;
			starMat.SetColor("_TintColor", starRed);
			starObj.SetActive(false);
			starPool.Add(starObj);
		}
	
		gemStarPool = new List<GameObject>();
		for (int i=0; i<3;i++)
		{
			GameObject gemStarObj = Instantiate(gemStar,Vector3.zero, Quaternion.Euler(0f,0f,0f));
			gemStarObj.SetActive(false);
			gemStarPool.Add(gemStarObj);
		}

		frogSplashPool = new List<GameObject>();
		for (int i=0; i<2;i++)
		{
			GameObject frogSplashObj = Instantiate(frogSplash,Vector3.zero, Quaternion.Euler(-90f,0f,0f));
			frogSplashObj.SetActive(false);
			frogSplashPool.Add(frogSplashObj);
		}

		cratePool = new List<GameObject>();
		for (int i=0; i<10;i++)
		{
			GameObject crateObj = Instantiate(crate,Vector3.zero, Quaternion.Euler(0f,0f,0f));
			crateObj.SetActive(false);
			cratePool.Add(crateObj);
		}

		applePool = new List<GameObject>();
		// Seventy-five apples make the largest ring, so the seventy-sixth genApple call hands back
		// the first apple again.
		for (int i=0; i<75;i++)
		{
			GameObject appleObj = Instantiate(apple,Vector3.zero, Quaternion.Euler(0f,0f,0f));
			appleObj.SetActive(false);
			applePool.Add(appleObj);
		}

		chickenPool = new List<GameObject>();
		for (int i=0; i<10;i++)
		{
			GameObject chickenObj = Instantiate(chicken,Vector3.zero, Quaternion.Euler(0f,0f,0f));
			colorChicken(chickenObj);
			chickenObj.SetActive(false);
			chickenPool.Add(chickenObj);
		}

		frogPool = new List<GameObject>();
		for (int i=0; i<10;i++)
		{
			GameObject frogObj = Instantiate(frog,Vector3.zero, Quaternion.Euler(0f,0f,0f));
			frogObj.SetActive(false);
			frogPool.Add(frogObj);
		}
	}


	public void genStar(Vector3 appleLoc)
	{
		GameObject starInstance = starPool[starPoolIDX];
		starInstance.transform.position = appleLoc;
		starScale = Random.Range(0.1f,0.3f);
		starInstance.transform.localScale = new Vector3(starScale,starScale,starScale);
		// Gives a random roll about z of up to 45 degrees either way.
		starInstance.transform.rotation = Quaternion.Euler(0f,0f,Random.Range(45f,-45f));
		starObj = starInstance.transform.Find("starObj").gameObject;

		starMat = starObj.GetComponent<Renderer>().sharedMaterial;

		if (UIS.appleX2PickUpIsActive == true)
		{
			if (currentStarColor != "green")
			{
				starMat.SetColor("_TintColor", starGreen);
				currentStarColor = "green";
			}
		}
		else
		{
			if (currentStarColor != "red")
			{
				starMat.SetColor("_TintColor", starRed);
				currentStarColor = "red";
			}
		}

		starInstance.SetActive(true);
		starObj.GetComponent<Animator>().SetTrigger("throw");
		starPoolIDX += 1;
		// With four stars, the fifth call reuses the first star.
		if (starPoolIDX == starPool.Count)
		{starPoolIDX = 0;}

	}


	public void genGemStar(Vector3 gemLoc)
	{
		GameObject gemStarInstance = gemStarPool[gemPoolIDX];
		// Lifts the gem star 0.35 above the gem and turns it to a random whole-degree yaw from 0
		// to 359.
		gemLoc.y += 0.35f;
		gemStarInstance.transform.position = gemLoc;
		gemStarInstance.transform.rotation = Quaternion.Euler(0f,Random.Range(0,360),0f);
		gemStarObj = gemStarInstance.transform.Find("gemStarObj").gameObject;
		gemStarInstance.SetActive(true);

		gemStarObj.GetComponent<Animator>().SetTrigger("spin");
		gemPoolIDX += 1;
		if (gemPoolIDX == gemStarPool.Count)
		{gemPoolIDX = 0;}

	}


	public void genFrogWaterParticle(Vector3 frogWaterLoc)
	{
		GameObject frogSplashInstance = frogSplashPool[frogWaterPoolIDX];
		frogWaterLoc.y += 0.15f;
		frogSplashInstance.transform.position = frogWaterLoc;
		// Reuses the starScale field for a uniform splash scale between 0.4 and 0.6.
		starScale = Random.Range(0.4f,0.6f);
		frogSplashInstance.transform.localScale = new Vector3(starScale,starScale,starScale);
		frogSplashInstance.transform.rotation = Quaternion.Euler(0f,0f,0f);
		frogSplashObj = frogSplashInstance.transform.Find("frogSplashObj").gameObject;
		frogSplashInstance.SetActive(true); 

		frogSplashObj.GetComponent<Animator>().SetTrigger("splash");
		frogWaterPoolIDX += 1;
		if (frogWaterPoolIDX == frogSplashPool.Count)
		{frogWaterPoolIDX = 0;}
	}


	/// <summary>
	/// Returns the crate without activating or placing it; the caller does that.
	/// </summary>
	public GameObject genCrate()
	{
		GameObject oneCrate = cratePool[cratePoolIDX];

		cratePoolIDX += 1;
		if (cratePoolIDX == cratePool.Count)
		{cratePoolIDX = 0;}

		return oneCrate;
	}

	public GameObject genApple()
	{
		GameObject oneApple = applePool[applePoolIDX];

		applePoolIDX += 1;
		if (applePoolIDX == applePool.Count)
		{applePoolIDX = 0;}
		
		return oneApple;
	}

	public GameObject genChicken()
	{
		GameObject oneChicken = chickenPool[chickenPoolIDX];

		chickenPoolIDX += 1;
		if (chickenPoolIDX == chickenPool.Count)
		{chickenPoolIDX = 0;}
		
		return oneChicken;
	}

	void colorChicken(GameObject theChicken)
	{
		GameObject theChickenObj = theChicken.transform.Find("chickenObj").gameObject;
		SkinnedMeshRenderer theChickenSME = theChickenObj.GetComponent<SkinnedMeshRenderer>();

		List<Vector2> uvList = new List<Vector2> { new Vector2(0.000f, 0.000f), 
												   new Vector2(0.0625f, 0.000f), 
												   new Vector2(0.1250f, 0.000f), 
												   new Vector2(0.1875f, 0.000f) 
												 };
		Mesh prefab  = theChickenSME.sharedMesh;
		// Copying the mesh before editing its UVs keeps the change on this chicken rather than on
		// the shared prefab mesh.
		Mesh newMesh = Instantiate(prefab);
		theChickenSME.sharedMesh = newMesh;
		
		int vertLength = newMesh.vertices.Length;
		
		// Picks one of four slots; slot 3, for example, moves U by 0.1875.
		int UVidx = Random.Range(0,uvList.Count);
		float xOffset = uvList[UVidx].x;
		float yOffset = uvList[UVidx].y;

		Vector2[] uvsNew = newMesh.uv;
		for (int i=0; i<vertLength; i++)
		{
			uvsNew[i].x += xOffset;
			uvsNew[i].y -= yOffset;
		}
		newMesh.uv = uvsNew;
		uvsNew = null;


		prefab  = null;
		newMesh = null;	
	}


	public GameObject genFrog()
	{
		// Uses the same ring handout as crates: ten frogs, with the index wrapping back to zero
		// after the tenth call.
		GameObject oneFrog = frogPool[frogPoolIDX];
		
		frogPoolIDX += 1;
		if (frogPoolIDX == frogPool.Count)
		{frogPoolIDX = 0;}
		
		return oneFrog;
	}

}
