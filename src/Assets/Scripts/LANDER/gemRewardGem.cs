/*
 * Holds a hidden reward gem. On gemThrow it appears, starts its throw animation and adds one gem
 * to both the score and the count.
 */
using UnityEngine;

public class gemRewardGem : MonoBehaviour {

	private UI UIS;

	private Renderer gemRend;
	private Animator gemAC;

	void Awake(){
		UIS = UI.uiScript;
		gemRend = GetComponent<Renderer>();
		gemAC = GetComponent<Animator>();
	}

	void Start(){
		gemRend.enabled = false;
	}

	public void gemThrow () {
		gemRend.enabled = true;
		gemAC.SetBool ("throw", true);
		UIS.addGemScore(1);
		UIS.gemCount ++;
	}

}
