using UnityEngine;

/// <summary>
/// Collectible gem. While the magnet pickup is active it is pulled toward the sheep, and it can be
/// collected only once.
/// </summary>
public class gem : MonoBehaviour {

    private UI UIS;
    private objectPool OP;
    private Animator gemMC;
    private bool gemSprung;
    private float disToSheep;
    private GameObject sheep;
    private int scoreValue = 1;

    void Awake(){
        UIS = UI.uiScript;
        OP = objectPool.objectPoolScript;
        gemMC = GetComponent<Animator>();
        sheep = GameObject.FindGameObjectWithTag("Player");
    }

	// Use this for initialization
	void Start () {
        gemMC.SetBool("spin", true);
	}

    void Update(){
        //check if game is paused
        if(UIS.gamePaused){
            gemMC.enabled = false;
            return;
        }else{
            if(!gemMC.enabled) gemMC.enabled = true;
        }

        disToSheep = Vector3.Distance (sheep.transform.position, transform.position);

        //check if magnet active
        if(UIS.magnetPickUpIsActive && !gemSprung && disToSheep < 4.0F){
            // Magnet range is 4 units and the pull speed is 15 units per second. The pause check
            // above turns the Animator back on each frame, so it is switched off again here.
            if(gemMC.enabled) gemMC.enabled = false;
            transform.position = Vector3.MoveTowards(transform.position, sheep.transform.position, 15.0F * Time.deltaTime);
        }
    }

    void OnTriggerEnter ( Collider other ){
        if(!gemSprung){
            if(other.gameObject.tag == "Player"){
                // gemSprung is never reset, and the object is deactivated right after scoring.
                gemSprung = true;
                //play collect gem audio
                audioManager.AM.playSound("gem");

                //add to score
                UIS.addGemScore(scoreValue);

                //check if I can incremement the gem count
                UIS.gemCount ++;

                //generate star
                OP.genGemStar(transform.position);

                //deactivate gem object after collect
                this.gameObject.SetActive(false);
            }
        }
    }
}
