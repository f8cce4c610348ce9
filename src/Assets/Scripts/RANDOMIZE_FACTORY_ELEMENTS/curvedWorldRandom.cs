/*
 * At Start, gives the curved world controller one of three bend vectors at random. They differ
 * only in the y component: -7.5, 7.5 or 0.
 */
using UnityEngine;

public class curvedWorldRandom : MonoBehaviour {

  private VacuumShaders.CurvedWorld.CurvedWorld_Controller CW_controller;

  void Start(){
    CW_controller = gameObject.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_Controller>();
    //set new bend setting
    int bendIDX = Random.Range(1, 4);
    if(bendIDX == 1){ //left
      CW_controller.SetBend(new Vector3(-5f, -7.5f, -8f));
    }else if(bendIDX == 2){ //right
      CW_controller.SetBend(new Vector3(-5f, 7.5f, -8f));
    }else{ //center
      CW_controller.SetBend(new Vector3(-5f, 0f, -8f));
    }
  }
}
