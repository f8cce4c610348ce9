/*
 * Gives a turtle a random facing and a random gem. On the first Player trigger entry it raises the
 * turtle and, half a second later, starts the water ripple animation.
 */
using UnityEngine;
using System.Collections;

public class turtle : MonoBehaviour {

    public GameObject water_ripple;
    public GameObject turtleObj;
    public GameObject turtleGem;

    Animator rippleAC;
    Animator turtleAC;

    bool turtleOut;

    void Start () {

        // cache components
        turtleAC = turtleObj.GetComponent<Animator>();
        rippleAC = water_ripple.GetComponent<Animator>();

        // randomly flip turtles
        if (Random.value < 0.5f)
        {
            // About half the time the facing is overwritten to 90 degrees about y.
            Vector3 turtleRot = turtleObj.transform.eulerAngles;
            turtleRot.y = 90;
            turtleObj.transform.eulerAngles = turtleRot;
        }

        // randomly turn on gems
        if(Random.value < 0.5f){
            turtleGem.SetActive(true);
        }else{
            turtleGem.SetActive(false);
        }
    }

    void OnTriggerEnter (Collider other) 
    {

        // turtleOut latches after the first Player hit, so the rise and the ripple start only
        // once.
        if (turtleOut == true){ return; }

        if (other.gameObject.tag == "Player")
        {
            turtleOut = true;
            turtleAC.SetBool("turtle_rise", true);
            StartCoroutine(playRipple());
        }
    }


    IEnumerator playRipple(){
        yield return new WaitForSeconds(0.5f);
        rippleAC.SetBool("ripple", true);
    }
}
