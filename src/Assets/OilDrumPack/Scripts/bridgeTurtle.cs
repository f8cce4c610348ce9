/*
 * At Start, with even odds, either places the bridge and the turtle in opposite outer lanes (x
 * -1.5 and 1.5, in random order) or hides the bridge and puts the turtle alone in any of the three
 * lanes.
 */
using UnityEngine;
using System.Collections.Generic;

public class bridgeTurtle : MonoBehaviour {
	public GameObject turtle;
	public GameObject bridge;
	Vector3 turtlePOS;
	Vector3 bridgePOS;

	void Start () {
		turtlePOS = turtle.transform.position;
		bridgePOS = bridge.transform.position;
		
		//coin flip - if heads place bridge beside turtle, else turtle only.
		if(Random.value < 0.5){
			if(Random.value < 0.5){
				bridgePOS.x = -1.5f;
				turtlePOS.x = 1.5f;
			}else{
				bridgePOS.x = 1.5f;
				turtlePOS.x = -1.5f;
			}
			bridge.transform.position = bridgePOS;
			bridge.SetActive(true);
		}else{
			bridge.SetActive(false);
			List<float> tPOS = new List<float>();
			tPOS.Add(-1.5f);
			tPOS.Add(0.0f);
			tPOS.Add(1.5f);				
			turtlePOS.x = tPOS[Random.Range(0, tPOS.Count)];
		}
		turtle.transform.position = turtlePOS;
	}
}
