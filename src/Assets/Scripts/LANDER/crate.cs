/*
 * Drives a pooled crate obstacle. Each activation places it in a lane, may turn it, and may sink
 * it into water. The player's trigger contact breaks it, counts it on the UI and may throw a gem.
 * Awake caches the child components and their starting local positions. resetCrate restores those
 * positions once the sheep has passed, then deactivates the object, so the next OnEnable starts
 * from that state.
 */
using UnityEngine;
using System.Collections.Generic;

public class crate : MonoBehaviour {

    private UI UIS;
    private objectPool OP;
    public bool randomRotate = true;
    public GameObject crateObj;
    public GameObject crateShadow;

    public GameObject gem;
    public bool inWater;
    public bool throwGem;

    private Animator crateAC;
    private bool crateExploded;
    private Renderer gemRend;
    private Animator gemAC;
    private BoxCollider crateCollider;

    private Vector3 gemOrigPOS;
    private Vector3 shadowOrigPOS;
    private Vector3 crateOrigPOS;
    public bool left;
    public bool center;
    public bool right;

    /// <summary>
    /// Set by OnEnable when any lane flag is on and cleared in resetCrate. pos holds the lane x
    /// values offered in that case.
    /// </summary>
    private bool dynamicPOS;
    private Vector3 objPOS;
    private List<float> pos;

    void Awake(){
        UIS = UI.uiScript;
        OP = objectPool.objectPoolScript;
        crateAC = crateObj.GetComponent<Animator>();
        gemRend = this.gem.GetComponent<Renderer>();
        gemAC = this.gem.GetComponent<Animator>();

        //store original positions
        crateOrigPOS = crateObj.transform.localPosition;
        gemOrigPOS = this.gem.transform.localPosition;
        shadowOrigPOS = crateShadow.transform.localPosition;
    }

    void OnEnable() {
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
        objPOS = transform.position;
        if(dynamicPOS){
            // The int overload of Random.Range excludes its maximum, so each listed lane is
            // equally likely.
            objPOS.x = pos[Random.Range(0,pos.Count)];
        }

        transform.rotation = Quaternion.identity;
        Vector3 shadowPOS = crateShadow.transform.localPosition;
        // Random.Range(1,3) returns 1 or 2, giving a half chance of the -45 degree yaw, which has
        // its own shadow x/z offset.
        if(randomRotate && Random.Range(1,3) == 1){
            Vector3 euler = transform.eulerAngles;
            euler.y = -45.0F;
            transform.eulerAngles = euler;

            shadowPOS.x = -0.041F;
            shadowPOS.z = 0.365F;
        }
        if(inWater){
            crateAC.SetBool("crateInWater", true);
            crateCollider = GetComponent<BoxCollider>();
            Vector3 colliderCenter = crateCollider.center;
            colliderCenter.y = 0.8F;
            crateCollider.center = colliderCenter;
            objPOS.y = -0.55F;
            shadowPOS.y = 0.56F;
        }

        // The shadow is written after both optional changes, so a rotated crate in water gets the
        // rotated x/z and the water y.
        transform.position = objPOS;

        crateShadow.transform.localPosition = shadowPOS;
        gemRend.enabled = false;
    }

    // Update is called once per frame
    void Update () {
        //check if game is paused
        if(UIS.gamePaused){
            crateAC.enabled = false;
            return;
        }else{
            if(!crateAC.enabled) crateAC.enabled = true;
        }

        // Recycles once the crate is more than 5 units behind the sheep on z; for example, a crate
        // at z 10 resets when the sheep passes z 15.
        if(this.transform.position.z + 5 < sheepController.sheepControllerScript.sheepPOS.z){
            resetCrate();
        }
    }

    void resetCrate(){
        this.gameObject.SetActive (false);
        crateExploded = false;
        dynamicPOS = false;
        gemRend.enabled = false;
        gemAC.SetBool("throw", false);
        crateAC.SetBool("crateExplode", false);
        this.gem.transform.localPosition = gemOrigPOS;
        crateShadow.transform.localPosition = shadowOrigPOS;
        crateObj.transform.localPosition = crateOrigPOS;

        this.gem.transform.rotation = Quaternion.identity;
        transform.rotation = Quaternion.identity;
        crateObj.transform.rotation = Quaternion.identity;
        crateShadow.transform.rotation = Quaternion.identity;

        crateShadow.SetActive (true);
    }

    void OnTriggerEnter ( Collider other ){
        // crateExploded stops repeat contacts from counting the same crate again until resetCrate
        // clears it.
        if(other.gameObject.tag == "Player" && !crateExploded){
            audioManager.AM.playSound("crate");
            //check if I can increase the amount of crates busted
            crateExploded = true;
            crateShadow.SetActive(false);
            crateAC.SetBool ("crateExplode", true);
            UIS.cratesBusted ++;
            //throw a gem
            if(throwGem && Random.Range(1,3) == 1){
                audioManager.AM.playSound("gem");
                transform.rotation = Quaternion.identity;
                gemRend.enabled = true;
                gemAC.SetBool ("throw", true);
                UIS.addGemScore(1);
                UIS.gemCount ++;
    Vector3 starPOS = transform.position;
                starPOS.y += 0.625F;
                OP.genGemStar(starPOS);
            }
        }
    }

}
