/*
 * Enables the referenced script only while this object's renderer is visible to a camera.
 */
using UnityEngine;

public class configScriptDisable : MonoBehaviour {

  public MonoBehaviour scriptToDisable;

  void OnBecameInvisible(){
    scriptToDisable.enabled = false;
  }

  void OnBecameVisible(){
    scriptToDisable.enabled = true;
  }
}
