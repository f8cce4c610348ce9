using UnityEngine;

public class configRandomRotation : MonoBehaviour {

  public bool x;
  public bool y;
  public bool z;

  void Awake(){
    Vector3 rend = transform.eulerAngles;
    if(x){
      rend.x = Random.Range(0.0F,360.0F);
    }
    if(y){
      rend.y = Random.Range(0.0F,360.0F);
    }
    if(z){
      rend.z = Random.Range(0.0F,360.0F);
    }
    transform.eulerAngles = rend;
  }
}
