/*
 * Once at Start, keeps its object active with probability chanceToActivate and deactivates it
 * otherwise.
 */
using UnityEngine;

public class configChanceToActivate : MonoBehaviour {

  public float chanceToActivate;

  void Start() {
    // activate with the given probability
    if(Random.value <= chanceToActivate){
      gameObject.SetActive(true);
    }else{
      gameObject.SetActive(false);
    }
  }

}
