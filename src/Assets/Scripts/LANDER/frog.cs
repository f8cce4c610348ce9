/*
 * Animates a pooled frog that jumps shortly after activation and reacts once when the sheep comes
 * within a random distance. OnEnable sets up the lilypad-specific audio, particles and threshold.
 * A coroutine then waits for the animator before scheduling the jump. Update runs the proximity
 * reaction and recycles the frog once it falls behind the sheep. resetFrog clears the flags and
 * transforms before reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class frog : MonoBehaviour {

    private UI UIS;

    public GameObject frogObj;
    public bool frogOnLilypad;
    public bool randomRotateFrog;
    private AudioSource[] audioSources;
    private AudioSource AS_frog;
    private AudioSource AS_splash;
    private Animator frogAC;
    private float disToSheepThreshold;
    private GameObject sheep;
    private bool frogReacted;
    private frogParticle frogParticleScript;

    void Awake () {
        UIS = UI.uiScript;
        // This depends on the order of the AudioSource components: the first is used for croaks
        // and the second for splashes.
        audioSources = GetComponents<AudioSource>();
        AS_frog = audioSources[0];
        AS_splash = audioSources[1];
        sheep = GameObject.FindGameObjectWithTag("Player");
        frogAC = frogObj.GetComponent<Animator>();
        frogParticleScript = frogObj.GetComponent<frogParticle>();
    }

    void OnEnable () {
        if(frogOnLilypad){
            AS_splash.enabled = true;
            frogParticleScript.enabled = true;
            // Lilypad frogs react from farther away: 9 to 12 units, against 7 to 10.
            disToSheepThreshold = Random.Range(9.0F,12.0F);
        }else{
            AS_splash.enabled = false;
            frogParticleScript.enabled = false;
            disToSheepThreshold = Random.Range(7.0F,10.0F);
        }
        if(randomRotateFrog){
            Vector3 euler = transform.eulerAngles;
            euler.y = Random.Range(0.0F,360.0F);
            transform.eulerAngles = euler;
        }
        StartCoroutine(jumpFrogInit());
    }

    IEnumerator jumpFrogInit(){
        //wait until frog anim is initialized
        while(!frogAC.isInitialized){
            yield return null;
        }
        float randNum = Random.Range(0.10F,1.5F);
        Invoke("jumpFrog",randNum);
    }

    void jumpFrog(){
        frogAC.SetBool("jump", true);
    }

	// Update is called once per frame
	void Update () {
        //check if game is paused
        if(UIS.gamePaused){
            frogAC.enabled = false;
            return;
        }else{
            if(!frogAC.enabled) frogAC.enabled = true;
        }

        float distToSheep = Vector3.Distance(sheep.transform.position,transform.position);

        // frogReacted makes the reaction happen once per activation.
        if(!frogReacted && distToSheep < disToSheepThreshold){
            frogReacted = true;

            if(frogOnLilypad){ //play launch animation if frog is on lilypad
                frogAC.SetBool("launch", true);
                //play splash sound
                if(UI.uiScript.soundStatus == 1) StartCoroutine(playSplashSound());
            }

            if(Random.value < 0.5F){ //50% chance to play sound
                //play sound
                if(UI.uiScript.soundStatus == 0) return;
                AS_frog.volume = Random.Range(0.5F, 1.0F);
                AS_frog.pitch = Random.Range(0.7F, 1.5F);
                AS_frog.Play();
            }
        }

        // Recycles once the frog is more than 6 units behind the sheep on z.
        if(transform.position.z + 6 < sheep.transform.position.z){
            resetFrog();
        }
	}

    IEnumerator playSplashSound(){
        // Waits 0.9 seconds after the launch starts, then plays the splash with random volume and
        // pitch.
        yield return new WaitForSeconds(0.9F);
        AS_splash.volume = Random.Range(0.4F, 0.7F);
        AS_splash.pitch = Random.Range(0.5F, 2.5F);
        AS_splash.Play();
    }

    void resetFrog(){
        this.gameObject.SetActive (false);
        frogReacted = false;
        // Both flags are cleared, so a reused frog is plain and unrotated unless something sets
        // them again before it is enabled.
        frogOnLilypad = false;
        randomRotateFrog = false;

        frogAC.SetBool("launch", false);
        frogAC.SetBool("jump", false);
        frogObj.transform.localPosition = Vector3.zero;

        transform.rotation = Quaternion.identity;
        frogObj.transform.rotation = Quaternion.identity;
        frogObj.transform.localScale = Vector3.one;
        frogParticleScript.enabled = false;
        AS_splash.enabled = false;
    }
}
