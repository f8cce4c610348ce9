/*
 * Plays the splash sound once, on the first trigger entry by any collider.
 */
using UnityEngine;

public class sheepWaterSplash : MonoBehaviour {

    bool soundPlayed;  

    void OnTriggerEnter (Collider other) 
    {
        if(soundPlayed){ return; }
        soundPlayed = true;

        audioManager.AM.playSound("splashBig");    
    }
}
