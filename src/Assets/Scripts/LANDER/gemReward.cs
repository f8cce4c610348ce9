using UnityEngine;

public class gemReward : MonoBehaviour {

	private UI UIS;
	public GameObject gem1;
	public GameObject gem2;
	public GameObject gem3;

	private Renderer gemRend;
	private Animator gemMC;
	private bool gemSprung;

	void Awake(){
		gemRend = GetComponent<Renderer>();
		gemMC = GetComponent<Animator>();
	}

	// Use this for initialization
	void Start () {
		gemMC.SetBool("spin", true);
		gemSprung = false;
	}

	void OnTriggerEnter ( Collider other ){
		if(!gemSprung){
			if(other.gameObject.tag == "Player"){
				// Fires once, because gemSprung is cleared only in Start. Each child gem adds one,
				// giving three gems, one sound and one challenge increment.
				gemSprung = true;
				//hide the reward gem and stop its animation
				gemRend.enabled = false;
				gemMC.enabled = false;

				//throw the gems
				gem1.GetComponent<gemRewardGem>().gemThrow();
				// Each of gem1 to gem3 must carry a gemRewardGem.
				gem2.GetComponent<gemRewardGem>().gemThrow();
				gem3.GetComponent<gemRewardGem>().gemThrow();

				//play gem audio
				audioManager.AM.playSound("gem");

				//increment challenge giant
				challengeManager.CM.increment_blue_giant();
			}
		}
	}
}
