/*
 * At Awake, replaces each flagged Euler axis with a random angle from 0 to 360 and keeps the
 * others.
 */
using UnityEngine;

public class configRandomRotation : MonoBehaviour {

  public bool x;
  public bool y;
  public bool z;

  void Awake(){
    Vector3 euler = transform.eulerAngles;
    if(x){
      euler.x = Random.Range(0.0F,360.0F);
    }
    if(y){
      euler.y = Random.Range(0.0F,360.0F);
    }
    if(z){
      euler.z = Random.Range(0.0F,360.0F);
    }
    transform.eulerAngles = euler;
  }
}
