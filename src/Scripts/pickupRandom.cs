/*
 * Chooses a lane and a drop for a spawn point. Awake turns the flags into a lane list and a loot
 * list. Start then moves the object to a random lane, hides every drop and shows one.
 */
using UnityEngine;
using System.Collections.Generic;

public class pickupRandom : MonoBehaviour {
	
	public GameObject magnet;
	public GameObject wheelbarrow;
	public GameObject appleX2;
	public GameObject gem;
	public GameObject apple;
	public bool hasMagnet;
	public bool hasWheelbarrow;
	public bool hasAppleX2;
	public bool hasGem;
	
	//objects can exist randomly on left center or right, can just be center
	public bool left;
	public bool center;
	public bool right;
	
	private bool dynamicPOS;
	private Vector3 objPOS;
	private List<float> pos;

	private List<GameObject> lootList;
	
	void Awake () 
	{
		// With no lane flag set, Start leaves the position unchanged; with left and right set, the
		// lane is either -1.5 or 1.5.
		if (left == true || center == true || right == true)
		{
			dynamicPOS = true;
			pos = new List<float>();
			if (left == true){pos.Add(-1.5f);}
			if (center == true){pos.Add(0f);}
			if (right == true){pos.Add(1.5f);}
		}

		lootList = new List<GameObject>();
		if (hasMagnet == true){lootList.Add(magnet);}
		if (hasWheelbarrow == true){lootList.Add(wheelbarrow);}
		if (hasAppleX2 == true){lootList.Add(appleX2);}
		if (hasGem == true){lootList.Add(gem);}
	}
	
	void Start () 
	{
		if (dynamicPOS == true)
		{
			objPOS = transform.position;
			objPOS.x = pos[Random.Range(0,pos.Count)];
			transform.position = objPOS;
		}
		
		magnet.SetActive(false);
		wheelbarrow.SetActive(false);
		appleX2.SetActive(false);
		gem.SetActive(false);
		apple.SetActive(false);
		
		// Half the time one listed loot item appears, otherwise the plain apple does; at least one
		// has-flag must be set for the loot branch to find an item.
		if (Random.Range(1,3) == 1)
		{
			GameObject objLoot = lootList[Random.Range(0,lootList.Count)];
			objLoot.SetActive(true);
		}
		else
		{
			apple.SetActive(true);
		}
	}
}
