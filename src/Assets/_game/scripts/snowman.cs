/*
 * Shows this object only in winter, and then on one start in three.
 */
using UnityEngine;

public class snowman : MonoBehaviour {
		   
    UI UIS;

    void Start () 
    {
        UIS = UI.uiScript;

        // show in winter sometimes
        if (UIS.season == "winter")
        {
            // Integer Range excludes 4, giving 1, 2 or 3.
            int randYes= Random.Range(1, 4);
            if(randYes == 1){
                gameObject.SetActive(true);
            }else{
                 gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }

    }

}
