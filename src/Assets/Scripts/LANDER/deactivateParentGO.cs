/*
 * Provides one public call that switches off this object's parent GameObject.
 */
using UnityEngine;

public class deactivateParentGO : MonoBehaviour {

  public void deactivateParentGameObject () {
    gameObject.transform.parent.gameObject.SetActive(false);
  }
}
