/*
 * Spawns a pooled frog water particle at this object's current position on request.
 */
using UnityEngine;

public class frogParticle : MonoBehaviour {

  private objectPool OP;

  void Start(){
    OP = objectPool.objectPoolScript;
  }

  public void generateFrogWaterParticle(){
    OP.genFrogWaterParticle(transform.position);
  }

}
