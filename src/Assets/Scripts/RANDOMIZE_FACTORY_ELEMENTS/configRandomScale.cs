/*
 * Sets a uniform random scale between min and max once at Start.
 */
using UnityEngine;

public class configRandomScale : MonoBehaviour {

  public float min;
  public float max;

  void Start(){
    float randomF = Random.Range(min,max);
    Vector3 vec = new Vector3(randomF,randomF,randomF);
    transform.localScale = vec;
  }
}
