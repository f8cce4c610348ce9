/*
 * Holds a hidden gem. When gemThrow is called, it shows itself and plays the throw animation. It
 * also awards one gem with sound and spawns a star 0.625 above it, then deactivates after about a
 * second.
 */
using UnityEngine;
using System.Collections;

public class gemLandingZone : MonoBehaviour {

    private UI UIS;
    private objectPool OP;
    private Renderer gemRend;
    private Animator gemAC;

    void Awake(){
        UIS = UI.uiScript;
        OP = objectPool.objectPoolScript;
        gemRend = GetComponent<Renderer>();
        gemAC = GetComponent<Animator>();
    }

    void Start(){
        gemRend.enabled = false;
    }

    public void gemThrow () {
        audioManager.AM.playSound("gem");
        gemRend.enabled = true;
        gemAC.SetBool ("throw", true);
        UIS.addGemScore(1);
        UIS.gemCount ++;

        Vector3 starPOS = transform.position;
        starPOS.y += 0.625F;
        OP.genGemStar(starPOS);

        StartCoroutine(inactivateGem());
    }

    IEnumerator inactivateGem(){
        //wait a delay between gem throw start and resetting gem position
        float i = 0.0f;
        // Adds up frame deltas until one second has passed, then disables the object, which ends
        // the throw.
        while(i < 1.0f){
            i += Time.deltaTime;
            yield return null;
        }
        this.gameObject.SetActive(false);
    }
}
