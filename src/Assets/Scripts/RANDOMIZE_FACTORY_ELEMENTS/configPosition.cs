/*
 * At Awake, moves the object to a random x lane chosen from the enabled ones: -1.5, 0 or 1.5.
 */
using UnityEngine;
using System.Collections.Generic;

public class configPosition : MonoBehaviour {

  public bool left;
  public bool center;
  public bool right;

  private bool dynamicPOS;
  private Vector3 objPOS;
  private List<float> pos;

  void Awake(){
    //set position of obstacle based on provided values
    if(left || center || right){
      dynamicPOS = true;
      pos = new List<float>();
      if(left){
        pos.Add(-1.5F);
      }
      if(center){
        pos.Add(0.0F);
      }
      if(right){
        pos.Add(1.5F);
      }
    }
    // With no flag set, the position is left unchanged. For example, center and right give an even
    // pick of 0 or 1.5.
    if(dynamicPOS){
      objPOS = transform.position;
      objPOS.x = pos[Random.Range(0,pos.Count)];
      transform.position = objPOS;
    }
  }
}
